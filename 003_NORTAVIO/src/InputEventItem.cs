/*
 * Wraps one native input-change record: the input values before and after the change, plus a
 * DateTime wrapper over the record's time field. IO.popInItem builds one with the ref
 * constructor from the record that the native side filled.
 */
using System;

namespace NORTAVIO
{
    /// <summary>
    /// Represents an object containing an input event.
    /// </summary>
    public class InputEventItem
    {
        internal Native_NORTAVIO_InputEventItem internalInputEventItem;
        private DateTime m_dateTime;

        internal InputEventItem()
        {
            // The struct keeps its default value, so the time wrapper reads zero.
            m_dateTime = new DateTime(ref internalInputEventItem.m_dateTime);
        }

        internal InputEventItem(ref Native_NORTAVIO_InputEventItem nativeInputEventItem)
        {
            // The native struct is copied by value first, so the wrapper is built over this
            // object's own field.
            internalInputEventItem = nativeInputEventItem;
            m_dateTime = new DateTime(ref internalInputEventItem.m_dateTime);
        }

        /// <summary>
        /// Gets the time (if supported) at which the event occurred.
        /// </summary>
        /// <returns>Time value object.</returns>
        public DateTime dateTime()
        {
            return m_dateTime;
        }

        /// <summary>
        /// Gets the input value before the input change.
        /// </summary>
        /// <returns></returns>
        public uint previousInput()
        {
            return internalInputEventItem.m_previousInput;
        }

        /// <summary>
        /// Gets the input value after the input change.
        /// </summary>
        /// <returns>Returns the current value.</returns>
        public uint currentInput()
        {
            return internalInputEventItem.m_currentInput;
        }

        /// <summary>
        /// Clears the object (resets member values to default).
        /// </summary>
        public void clear()
        {
            // Resets the time and both input values, which also makes isValid() return false.
            m_dateTime.clear();
            internalInputEventItem.m_previousInput = 0;
            internalInputEventItem.m_currentInput = 0;
        }

        /// <summary>
        /// Checks if this event object is valid (at least one input was read).
        /// </summary>
        /// <returns></returns>
        public bool isValid()
        {
            // An event whose before and after values are both 0 counts as invalid, so after
            // clear() this returns false; a change from 0 to 1 returns true.
            return (previousInput() != 0 || currentInput() != 0);
        }
    }
}
