/*
 * Keeps three layout bytes in a native record, each bit switching one part of the buffered tag
 * data on or off. Every is* getter tests one bit and every use* setter sets or clears one bit
 * through the two private helpers, while trData1/2/3 and their setters read or replace a whole
 * byte. trData packs all three bytes into one 24-bit number with the first byte highest. The bit
 * setters never touch other bits, so the flags in bit 7 of the first and second bytes, which mark
 * the next byte as used, have to be set explicitly.
 */
using System;

namespace NORTAVIO
{
	/// <summary>
	/// Represents 24 bits that activate/deactivate the buffer read mode.
	/// </summary>
	public class BrmLayout
	{
		/// <summary>
		/// Native record holding m_trData1, m_trData2 and m_trData3, which every method here reads
		/// or writes.
		/// </summary>
		internal Native_NORTAVIO_BrmLayout internalBrmLayout;
		/// <summary>
		/// Tests one bit by shifting a 1 into position; e.g. b 0x12 with bit 4 gives mask 0x10 and
		/// returns true, and with bit 0 it returns false. Bits 8 to 31 are shifted out by the byte
		/// cast and always read false.
		/// </summary>
		private static Boolean isBit(byte b, Int32 bit)
		{
			byte mask = (byte)(0x01 << bit);
			return (b & mask) != 0;
		}
		/// <summary>
		/// Sets or clears one bit in place through ref; e.g. b 0x05 with bit 1 on becomes 0x07, and
		/// 0x05 with bit 0 off becomes 0x04, while all other bits keep their values.
		/// </summary>
		private static void setBit(ref byte b, Int32 bit, Boolean on)
		{
			byte mask = (byte)(0x01 << bit);
			if (on)
				b = (byte)(b | mask);
			else
				b = (byte)(b & ~mask);
		}
		/// <summary>
		/// Clear all settings.
		/// </summary>
		public void clear()
		{
			// Zeroing all three bytes turns off every option, including the bit-7 flags for byte 2
			// and byte 3.
			internalBrmLayout.m_trData1 = 0x00;
			internalBrmLayout.m_trData2 = 0x00;
			internalBrmLayout.m_trData3 = 0x00;
		}
		/// <summary>
		/// Checks if IDD read out is activated.
		/// </summary>
		/// <returns>True or false.</returns>
		public Boolean isIdd()
		{
			// Bits 0 to 7 of the first byte cover IDD, data blocks, EAS, MSB-first block order,
			// antenna, time, date and the TrData2 flag, in that order.
			return isBit(internalBrmLayout.m_trData1, 0);
		}
		/// <summary>
		/// Checks if the data blocks should be read.
		/// </summary>
		/// <returns>True or false.</returns>
		public Boolean isDb()
		{
			return isBit(internalBrmLayout.m_trData1, 1);
		}
		/// <summary>
		/// Checks if the EAS flags should be read.
		/// </summary>
		/// <returns>True or false.</returns>
		public Boolean isEas()
		{
			return isBit(internalBrmLayout.m_trData1, 2);
		}
		/// <summary>
		/// Checks if the MSB data byte order should be read.
		/// </summary>
		/// <returns>True or false.</returns>
		public Boolean isDbMsbFirst()
		{
			return isBit(internalBrmLayout.m_trData1, 3);
		}
		/// <summary>
		/// Checks if the antenna information should be read.
		/// </summary>
		/// <returns>True or false.</returns>
		public Boolean isAntenna()
		{
			return isBit(internalBrmLayout.m_trData1, 4);
		}
		/// <summary>
		/// Checks if the time information should be read.
		/// </summary>
		/// <returns>True or false.</returns>
		public Boolean isTime()
		{
			return isBit(internalBrmLayout.m_trData1, 5);
		}
		/// <summary>
		/// Checks if the date information should be read.
		/// </summary>
		/// <returns>True or false.</returns>
		public Boolean isDate()
		{
			return isBit(internalBrmLayout.m_trData1, 6);
		}
		/// <summary>
		/// Checks if the optional layout byte 2 for more layout settings is activated.
		/// </summary>
		/// <returns>True or false.</returns>
		public Boolean isTrData2()
		{
			// Bit 7 of the first byte tells that the second byte is in use; it does not depend on
			// the second byte's own bits.
			return isBit(internalBrmLayout.m_trData1, 7);
		}
		/// <summary>
		/// Activates or deactivates transpoder branch.
		/// </summary>
		/// <param name="on">True or false.</param>
		public void useIdd(Boolean on)
		{
			// Only bit 0 of the first byte changes; the other seven stay as they were.
			setBit(ref internalBrmLayout.m_trData1, 0, on);
		}
		/// <summary>
		/// Activates or deactivates the read out of the data blocks.
		/// </summary>
		/// <param name="on">True or false.</param>
		public void useDb(Boolean on)
		{
			setBit(ref internalBrmLayout.m_trData1, 1, on);
		}
		/// <summary>
		/// Activates or deactivates the read out of the EAS flags.
		/// </summary>
		/// <param name="on">True or false.</param>
		public void useEas(Boolean on)
		{
			setBit(ref internalBrmLayout.m_trData1, 2, on);
		}
		/// <summary>
		/// Activates or deactivates transponder data layout of the data blocks with MSB first.
		/// </summary>
		/// <param name="on">True or false.</param>
		public void useDbMsbFirst(Boolean on)
		{
			setBit(ref internalBrmLayout.m_trData1, 3, on);
		}
		/// <summary>
		/// Activates or deactivates transponder layout of the antennas.
		/// </summary>
		/// <param name="on">True or false.</param>
		public void useAntenna(Boolean on)
		{
			setBit(ref internalBrmLayout.m_trData1, 4, on);
		}
		/// <summary>
		/// Activates or deactivates transponder layout of the time.
		/// </summary>
		/// <param name="on">True or false.</param>
		public void useTime(Boolean on)
		{
			setBit(ref internalBrmLayout.m_trData1, 5, on);
		}
		/// <summary>
		/// Activates or deactivates transponder layout of the date.
		/// </summary>
		/// <param name="on">True or false.</param>
		public void useDate(Boolean on)
		{
			setBit(ref internalBrmLayout.m_trData1, 6, on);
		}
		/// <summary>
		/// Activates or deactivates transponder layout of TrData2.
		/// </summary>
		/// <param name="on">True or false.</param>
		public void useTrData2(Boolean on)
		{
			// Setting options in the second byte does not switch this flag on by itself.
			setBit(ref internalBrmLayout.m_trData1, 7, on);
		}
		/// <summary>
		/// Checks if the digital input state is activated.
		/// </summary>
		/// <returns>True or false.</returns>
		public Boolean isInput()
		{
			// The second-byte getters test bits 0 to 5 and 7 of m_trData2; bit 6 has no accessor
			// here and keeps its value through every use* call.
			return isBit(internalBrmLayout.m_trData2, 0);
		}
		/// <summary>
		/// Checks if the MAC address should be read.
		/// 
		/// WARNING: This option is yet untested, so use it on your own risk.
		/// </summary>
		/// <returns>True or false.</returns>
		public Boolean isMac()
		{
			return isBit(internalBrmLayout.m_trData2, 1);
		}
		/// <summary>
		/// Checks if reading of Application Family Identifer (AFI) and tag DSFID is activated.
		/// </summary>
		/// <returns>True or false.</returns>
		public Boolean isAfiDsfid()
		{
			return isBit(internalBrmLayout.m_trData2, 2);
		}
		/// <summary>
		/// Checks if scanner id is activated.
		/// </summary>
		/// <returns>True or false.</returns>
		public Boolean isScannerId()
		{
			return isBit(internalBrmLayout.m_trData2, 2);
		}
		/// <summary>
		/// Checks if transponder status is activated.
		/// </summary>
		/// <returns>True or false.</returns>
		public Boolean isTagStat()
		{
			return isBit(internalBrmLayout.m_trData2, 3);
		}
		/// <summary>
		/// Checks if extended antenna information is activated.
		/// </summary>
		/// <returns>True or false.</returns>
		public Boolean isAntExt()
		{
			return isBit(internalBrmLayout.m_trData2, 4);
		}
		/// <summary>
		/// Checks if movement direction request is activated.
		/// </summary>
		/// <returns>True or false.</returns>
		public Boolean isDirection()
		{
			return isBit(internalBrmLayout.m_trData2, 5);
		}
		/// <summary>
		/// Checks if the optional layout byte 3 for more layout settings is activated.
		/// </summary>
		/// <returns>True or false.</returns>
		public Boolean isTrData3()
		{
			// Bit 7 of the second byte marks the third byte as in use, and setting third-byte
			// options does not set it.
			return isBit(internalBrmLayout.m_trData2, 7);
		}
		/// <summary>
		/// Activates or deactivates reader input.
		/// </summary>
		/// <param name="on">True or false.</param>
		public void useInput(Boolean on)
		{
			// Only bit 0 of the second byte changes, and the TrData2 flag in the first byte is
			// left as it is.
			setBit(ref internalBrmLayout.m_trData2, 0, on);
		}
		/// <summary>
		/// Activates or deactivates MAC address output.
		/// 
		/// WARNING: This option is yet untested, so use it on your own risk.
		/// </summary>
		/// <param name="on">True or false.</param>
		public void useMac(Boolean on)
		{
			setBit(ref internalBrmLayout.m_trData2, 1, on);
		}
		/// <summary>
		/// Activates or deactivates output for AFI and tag DSFID.
		/// </summary>
		/// <param name="on">True or false.</param>
		public void useAfiDsfid(Boolean on)
		{
			setBit(ref internalBrmLayout.m_trData2, 2, on);
		}
		/// <summary>
		/// Activates or deactivates scanner ID output.
		/// </summary>
		/// <param name="on">True or false.</param>
		public void useScannerId(Boolean on)
		{
			setBit(ref internalBrmLayout.m_trData2, 2, on);
		}
		/// <summary>
		/// Activates or deactivates tag status output.
		/// </summary>
		/// <param name="on">True or false.</param>
		public void useTagStat(Boolean on)
		{
			setBit(ref internalBrmLayout.m_trData2, 3, on);
		}
		/// <summary>
		/// Activates or deactivates antenna RSSI extension.
		/// </summary>
		/// <param name="on">True or false.</param>
		public void useAntExt(Boolean on)
		{
			setBit(ref internalBrmLayout.m_trData2, 4, on);
		}
		/// <summary>
		/// Activates or deactivates movement direction.
		/// </summary>
		/// <param name="on">True or false.</param>
		public void useDirection(Boolean on)
		{
			setBit(ref internalBrmLayout.m_trData2, 5, on);
		}
		/// <summary>
		/// Activates or deactivates TrData3.
		/// </summary>
		/// <param name="on">True or false.</param>
		public void useTrData3(Boolean on)
		{
			setBit(ref internalBrmLayout.m_trData2, 7, on);
		}
		/// <summary>
		/// Checks if the software COM port prefix for the current adapter should be send.
		/// 
		/// If the port prefix is set you can easily detected several readers.
		/// 
		/// Note: for that you always need COM port prefix activated. You may set it before and restore
		/// its value after reading the BRM data set.
		/// </summary>
		/// <returns>True or false.</returns>
		public Boolean isComPrefix()
		{
			// The third-byte getters test bits 0 to 6 of m_trData3; bit 7 has no accessor in this
			// class.
			return isBit(internalBrmLayout.m_trData3, 0);
		}
		/// <summary>
		/// Checks if storing antenna input values to antenna output should be done.
		/// </summary>
		/// <returns>True or false.</returns>
		public Boolean isAntStore()
		{
			return isBit(internalBrmLayout.m_trData3, 1);
		}
		/// <summary>
		/// Checks if distance from the antenna is activated.
		/// </summary>
		/// <returns>True or false.</returns>
		public Boolean isDistance()
		{
			return isBit(internalBrmLayout.m_trData3, 2);
		}
		/// <summary>
		/// Checks if post read confirmation is activated.
		/// </summary>
		/// <returns>True or false.</returns>
		public Boolean isRdComplete()
		{
			return isBit(internalBrmLayout.m_trData3, 3);
		}
		/// <summary>
		/// Checks if AFI option is activated.
		/// </summary>
		/// <returns>True or false.</returns>
		public Boolean isChangeAfi()
		{
			return isBit(internalBrmLayout.m_trData3, 4);
		}
		/// <summary>
		/// Checks if seek field is activated.
		/// </summary>
		/// <returns>True or false.</returns>
		public Boolean isSeek()
		{
			return isBit(internalBrmLayout.m_trData3, 5);
		}
		/// <summary>
		/// Checks if acting on EPC is activated.
		/// </summary>
		/// <returns>True or false.</returns>
		public Boolean isActOnEpc()
		{
			return isBit(internalBrmLayout.m_trData3, 6);
		}
		/// <summary>
		/// Checks if EAS change option is activated.
		/// </summary>
		/// <returns>True or false.</returns>
		public Boolean isChangeEas()
		{
			return isBit(internalBrmLayout.m_trData3, 6);
		}
		/// <summary>
		/// Activates or deactivates software COM port prefix output.
		/// </summary>
		/// <param name="on">True or false.</param>
		public void useComPrefix(Boolean on)
		{
			// Only bit 0 of the third byte changes; neither flag in bit 7 of the first two bytes
			// is touched.
			setBit(ref internalBrmLayout.m_trData3, 0, on);
		}
		/// <summary>
		/// Activates or deactivates storing antenna input values to antenna output should be done.
		/// </summary>
		/// <param name="on">True or false.</param>
		public void useAntStore(Boolean on)
		{
			setBit(ref internalBrmLayout.m_trData3, 1, on);
		}
		/// <summary>
		/// Activates or deactivates distance from the antenna activation.
		/// </summary>
		/// <param name="on">True or false.</param>
		public void useDistance(Boolean on)
		{
			setBit(ref internalBrmLayout.m_trData3, 2, on);
		}
		/// <summary>
		/// Activates or deactivates post read complete confirmation.
		/// </summary>
		/// <param name="on">True or false.</param>
		public void useRdComplete(Boolean on)
		{
			setBit(ref internalBrmLayout.m_trData3, 3, on);
		}
		/// <summary>
		/// Activates or deactivates AFI option.
		/// </summary>
		/// <param name="on">True or false.</param>
		public void useChangeAfi(Boolean on)
		{
			setBit(ref internalBrmLayout.m_trData3, 4, on);
		}
		/// <summary>
		/// Activates or deactivates the seek field.
		/// </summary>
		/// <param name="on">True or false.</param>
		public void useSeek(Boolean on)
		{
			setBit(ref internalBrmLayout.m_trData3, 5, on);
		}
		/// <summary>
		/// Activates or deactivates acting on EPC.
		/// </summary>
		/// <param name="on">True or false.</param>
		public void useActOnEpc(Boolean on)
		{
			setBit(ref internalBrmLayout.m_trData3, 6, on);
		}
		/// <summary>
		/// Activates or deactivates EAS change option.
		/// </summary>
		/// <param name="on">True or false.</param>
		public void useChangeEas(Boolean on)
		{
			setBit(ref internalBrmLayout.m_trData3, 6, on);
		}
		/// <summary>
		/// Returns TR Data 1 layout information.
		/// </summary>
		/// <returns>A byte number.</returns>
		public byte trData1()
		{
			return internalBrmLayout.m_trData1;
		}
		/// <summary>
		/// Sets TR Data 1 layout information.
		/// </summary>
		/// <param name="trData1">A byte number.</param>
		public void setTrData1(byte trData1)
		{
			// Replaces the whole byte at once, so bits set earlier on this byte with the use*
			// methods are overwritten.
			internalBrmLayout.m_trData1 = trData1;
		}
		/// <summary>
		/// Returns TR Data 2 layout information.
		/// </summary>
		/// <returns>A byte number.</returns>
		public byte trData2()
		{
			return internalBrmLayout.m_trData2;
		}
		/// <summary>
		/// Sets TR Data 2 layout information.
		/// </summary>
		/// <param name="trData2">A byte number.</param>
		public void setTrData2(byte trData2)
		{
			internalBrmLayout.m_trData2 = trData2;
		}
		/// <summary>
		/// Returns TR Data 3 layout information.
		/// </summary>
		/// <returns>A byte number.</returns>
		public byte trData3()
		{
			return internalBrmLayout.m_trData3;
		}
		/// <summary>
		/// Sets TR Data 3 layout information.
		/// </summary>
		/// <param name="trData3">A byte number.</param>
		public void setTrData3(byte trData3)
		{
			internalBrmLayout.m_trData3 = trData3;
		}
		/// <summary>
		/// Returns the complete TR Data layout information.
		/// </summary>
		/// <returns>A 24 bit wide integer number.</returns>
		public UInt32 trData()
		{
			// Packs the bytes from first to last, high to low; e.g. 0x13, 0x20 and 0x01 give
			// 0x132001, and the top eight bits of the result are always zero.
			return ((UInt32)internalBrmLayout.m_trData1 << 8 | internalBrmLayout.m_trData2) << 8 | internalBrmLayout.m_trData3;
		}
	}
}
