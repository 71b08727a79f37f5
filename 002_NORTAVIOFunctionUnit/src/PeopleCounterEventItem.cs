/*
 * Holds one people counter event taken from the queue by Pdevice.popPeopleCounterItem, which fills
 * the native struct in place. The struct carries the reporting device's address, a timestamp and
 * the four counter values.
 */
using System;

namespace NORTAVIO.FunctionUnit
{
    /// <summary>
    /// People counter event.
    /// </summary>
    public class PeopleCounterEventItem
    {
        internal Native_NORTAVIO_FunctionUnit_PeopleCounterEventItem internalPeopleCounterEventItem;

        public PdeviceAddress address()
        {
            return new PdeviceAddress(ref internalPeopleCounterEventItem.m_address);
        }

        public DateTime dateTime()
        {
            // Builds a DateTime from the event's date-time field each time it is called.
            return new DateTime(ref internalPeopleCounterEventItem.m_dateTime);
        }

        public uint detector1Counter1()
        {
            return internalPeopleCounterEventItem.m_detector1Counter1;
        }

        public uint detector1Counter2()
        {
            return internalPeopleCounterEventItem.m_detector1Counter2;
        }

        public uint detector2Counter1()
        {
            return internalPeopleCounterEventItem.m_detector2Counter1;
        }

        public uint detector2Counter2()
        {
            return internalPeopleCounterEventItem.m_detector2Counter2;
        }

        public bool isValid()
        {
            // popPeopleCounterItem returns an item only on a positive status, but validity here
            // still rests on the address alone.
            return address().isValid();
        }
    }
}
