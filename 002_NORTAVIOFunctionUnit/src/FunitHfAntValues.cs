/*
 * Holds the tuning readings of a dynamic HF antenna, filled by FunitHfAntDynamic.getAntennaValues,
 * and decodes the packed tuningState bits.
 */
using NORTAVIO.Internal;
using System;

namespace NORTAVIO.FunctionUnit
{
	public class FunitHfAntValues
	{
        public const int StateCxOk = 0;
        public const int StateCxWarn = 1;
        public const int StateCxNeedTune = 2;
        internal Native_NORTAVIO_FunctionUnit_FunitHfAntValues internalFunitHfAntValues;
        public FunitHfAntValues()
		{
            clear();
        }
        public UInt32 c1()
		{
            return internalFunitHfAntValues.m_c1;
        }
        public UInt32 c2()
		{
            return internalFunitHfAntValues.m_c2;
        }
        public UInt32 r()
		{
            return internalFunitHfAntValues.m_r;
        }
        public UInt32 phi()
		{
            return internalFunitHfAntValues.m_phi;
        }
        public int tuningState()
		{
            return internalFunitHfAntValues.m_tuningState;
        }
        public bool isValid()
        {
            // clear() sets -1, so an object that was never filled is invalid. For -1 every bit is
            // set, so isAntSwitch and areCapacitiesOk return false, and c1TuningState and
            // c2TuningState both give 3.
            return tuningState() >= 0; 
        }
        public bool isAntSwitch()
		{
            return (tuningState() & 0x80) == 0; 
        }
        public bool areCapacitiesOk()
		{
            return (tuningState() & 0x30) == 0; 
        }
        public int c1TuningState()
		{
            // Bits 0-1 hold the c1 state and bits 2-3 the c2 state, to compare with the StateCx
            // constants. Example: tuningState 0x06 gives a c1 state of 2 (StateCxNeedTune) and a
            // c2 state of 1 (StateCxWarn).
            return (tuningState() & 0x03); 
        }
        public int c2TuningState()
		{
            return ((tuningState() >> 2) & 0x03); 
        }
        public void clear()
		{
            internalFunitHfAntValues.m_c1 = UInt32.MaxValue;
            internalFunitHfAntValues.m_c2 = UInt32.MaxValue;
            internalFunitHfAntValues.m_r = UInt32.MaxValue;
            internalFunitHfAntValues.m_phi = UInt32.MaxValue;
            internalFunitHfAntValues.m_tuningState = -1;
        }
    }
}
