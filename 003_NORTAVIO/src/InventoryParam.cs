/*
 * Builds the parameter block for Hm.inventory. A mode byte of flag bits tells the native inventory
 * which optional fields to honour, and each setter keeps that byte in step with its field.
 * setAntennas and setResponseTime switch each other off, and addTransponderType turns on
 * ModeTrList. The struct is handed to the native call by ref, and its type list holds at most two
 * entries.
 */
using System.Collections.Generic;

namespace NORTAVIO
{
    /// <summary>
    /// Represents an object containing the inventory parameters.
    /// </summary>
    public class InventoryParam
    {
        /// <summary>
        /// Specifies that the antenna list is present.
        /// </summary>
        public const byte ModeAntenna = 0x10;

        /// <summary>
        /// Specifies that the response time is present.
        /// </summary>
        public const byte ModeResponseTime = 0x40;

        /// <summary>
        /// Specifies that the transponder type list is present.
        /// </summary>
        public const byte ModeTrList = 0x08;

        /// <summary>
        /// Specifies that more tags will be added to the list of the previously inventory command.
        /// The tags which are already read will be not read a second time.
        /// This mode is only available for RFID reader with highband technology.
        /// </summary>
        public const byte ModeMore = 0x80;

        /// <summary>
        /// Native struct passed by ref to Hm.inventory. Its two-slot type list must be allocated
        /// before clear() or any setter touches it.
        /// </summary>
        internal Native_NORTAVIO_InventoryParam internalInventoryParam;

        /// <summary>
        /// Checks if the auto mode is activated.
        /// </summary>
        /// <returns></returns>
        public bool isAuto()
        {
            return internalInventoryParam.m_auto;
        }

        /// <summary>
        /// Gets the inventory mode.
        /// </summary>
        public byte mode()
        {
            return internalInventoryParam.m_mode;
        }

        /// <summary>
        /// Gets the antenna selection mask.
        /// </summary>
        public byte antennas()
        {
            return internalInventoryParam.m_antennas;
        }

        /// <summary>
        /// Gets the response time.
        /// </summary>
        public int responseTime()
        {
            return internalInventoryParam.m_responseTime;
        }

        /// <summary>
        /// Gets a copy of the list of transponder types to inventory.
        /// </summary>
        public List<int> trList()
        {
            // Only the first m_trListSize slots are copied, so an unused slot is left out.
            // Changing the returned list does not alter this object.
            var size = (int)internalInventoryParam.m_trListSize;
            var list = new List<int>();
            for (int i = 0; i < size; ++i)
                list.Add(internalInventoryParam.m_trList[i]);
            return list;
        }

        /// <summary>
        /// Constructs a new InventoryParam object.
        /// </summary>
        public InventoryParam()
        {
            // The array must exist before clear() writes both slots, otherwise clear() would throw
            // NullReferenceException.
            internalInventoryParam.m_trList = new int[NativeRecordSizes.NORTAVIO_TR_LIST_LEN];
            clear();
        }

        /// <summary>
        /// Constructs a new InventoryParam object.
        /// </summary>
        /// <param name="mode">The inventory mode.</param>
        public InventoryParam(byte mode)
        {
            internalInventoryParam.m_trList = new int[NativeRecordSizes.NORTAVIO_TR_LIST_LEN];
            clear();
            // Set after clear(), because clear() zeroes the mode. For example, new
            // InventoryParam(ModeMore) leaves m_mode at 0x80 with no other field set.
            internalInventoryParam.m_mode = mode;
        }

        /// <summary>
        /// Clears the object. 
        /// </summary>
        /// <remarks>
        /// Removes the inventory mode, response time, and transponder type list.
        /// Only the auto mode setting must be set again afterwards to keep this mode.
        /// </remarks>
        public void clear()
        {
            // Zeroing the mode turns off every flag at once. The response time and the auto
            // setting are left as they were.
            internalInventoryParam.m_mode = 0;
            internalInventoryParam.m_antennas = 0;
            internalInventoryParam.m_trList[0] = 0;
            internalInventoryParam.m_trList[1] = 0;
            internalInventoryParam.m_trListSize = (System.UIntPtr)0;
        }

        /// <summary>
        /// Sets the antenna selection mask.
        /// </summary>
        /// <param name="antennas">Antenna number(s) that should be used for reading.</param>
        public void setAntennas(byte antennas)
        {
            internalInventoryParam.m_antennas = antennas;
            // A zero mask switches antenna mode off. A non-zero mask turns it on and cancels
            // response-time mode, because the two are kept exclusive. For example,
            // setAntennas(0x03) on a mode of 0x40 gives a mode of 0x10 and a response time of -1.
            if (antennas == 0)
                setMode(ModeAntenna,false);
            else
            {
                setMode(ModeAntenna,true);
                setMode(ModeResponseTime,false); // turn mode off
                internalInventoryParam.m_responseTime = -1;
            }
        }

        /// <summary>
        /// Sets the response time.
        /// </summary>
        /// <param name="msec">Response time in milliseconds.</param>
        public void setResponseTime(int msec)
        {
            internalInventoryParam.m_responseTime = msec;
            // Zero or a negative value turns response-time mode off but still stores the value. A
            // positive time turns it on and cancels antenna mode. For example,
            // setResponseTime(500) on a mode of 0x10 gives a mode of 0x40 and an antenna mask of
            // 0.
            if (msec <= 0)
                setMode(ModeResponseTime,false);
            else
            {
                setMode(ModeResponseTime,true);
                setMode(ModeAntenna,false); // turn mode off
                internalInventoryParam.m_antennas = 0; // clear member value
            }
        }

        /// <summary>
        /// Sets an inventory mode.
        /// </summary>
        /// <param name="mode">
        /// <para>Specifies the mode:</para>
        /// <para>ModeNone - Clears the complete inventory mode.</para>
        /// <para>ModeAntenna - Sets the antenna selection mode. The variable "antennas" must be set appropriate.</para>
        /// <para>ModeResponseTime - Sets the response time mode. The variable "responseTime" must be set appropriate.</para>
        /// <para>ModeTrList - Sets the transponder type list mode. The variable "trList" must be set appropriate.</para>
        /// <para>ModeMore - Sets the "more" mode (only available for readers with highband RF interfaces).</para>
        /// </param>
        /// <param name="on">True, if a transponder type should be added, else false.</param>
        public void setMode(byte mode, bool on)
        {
            // Flags are ORed in or masked out, so the other bits survive: with m_mode at 0x18,
            // setMode(ModeAntenna, false) leaves 0x08. A mode argument with several bits set
            // changes all of them at once.
            if (on)
                internalInventoryParam.m_mode |= mode;
            else
                internalInventoryParam.m_mode &= (byte)~mode;
        }

        /// <summary>
        /// Adds a transponder type to the list of transponders that should be inventoried. 
        /// </summary>
        /// <remarks>
        /// The mode flag Reader::ModeTrlist is set too, if a new element is added.
        /// </remarks>
        /// <param name="trType">Transponder type (i.e. 0x62 for ISO 15693 transponders).</param>
        public void addTransponderType(int trType)
        {
            // Only the upper bound is checked, so any value up to 0xFF passes.
            if (trType > 0xFF)
                throw new System.ArgumentOutOfRangeException();

            var size = (int)internalInventoryParam.m_trListSize;
            // The native list has two slots. A third call throws IndexOutOfRangeException and
            // leaves the object unchanged.
            if (size >= NativeRecordSizes.NORTAVIO_TR_LIST_LEN)
                throw new System.IndexOutOfRangeException();

            // The type goes into the next free slot, then the size grows and ModeTrList is set.
            // For example, addTransponderType(0x62) on a cleared object puts 0x62 in slot 0, sets
            // the size to 1 and m_mode to 0x08.
            internalInventoryParam.m_trList[size] = (ushort)trType;
            ++size;
            internalInventoryParam.m_trListSize = (System.UIntPtr)size;
            internalInventoryParam.m_mode |= ModeTrList;
        }

        /// <summary>
        /// Checks if the antenna list is present.
        /// </summary>
        /// <returns></returns>
        public bool isModeAntenna()
        {
            // Tests only the flag bit, not whether the antenna mask is non-zero.
            return (internalInventoryParam.m_mode & ModeAntenna) != 0;
        }

        /// <summary>
        /// Checks if the transponder type list is present.
        /// </summary>
        /// <returns></returns>
        public bool isModeTrList()
        {
            // Tests only the flag bit, so setMode(ModeTrList, true) with an empty list also
            // returns true.
            return (internalInventoryParam.m_mode & ModeTrList) != 0;
        }
    }
}
