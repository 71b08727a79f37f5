/*
 * Kind of event that Async.popEvent takes from the reader's event queue; Unknown means the queue
 * was empty. The other values name the queue that received the event.
 */

namespace NORTAVIO
{
    /// <summary>
    /// Event types of the asynchronous event queue.
    /// </summary>
    public enum EventType
    {
        /// <summary>
        /// No event (queue empty).
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Tag event (Hm queue).
        /// </summary>
        TagEvent = 1,

        /// <summary>
        /// Input event (IO queue).
        /// </summary>
        InputEvent = 2,

        /// <summary>
        /// Buffered read mode event (Brm queue).
        /// </summary>
        BrmEvent = 3
    }
}
