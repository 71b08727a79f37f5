/*
 * Presents one buffered tag record as a tag plus typed sections for data blocks, date and time,
 * antennas, digital input, MAC address, scanner id and direction. The internal constructor takes
 * the native record popped from the queue, keeps it, and builds one wrapper per section from that
 * stored record, so every accessor afterwards returns a ready object. Each section class wraps its
 * own part of the record and offers isValid, which uses marker values to tell whether the reader
 * delivered that part, plus clear to reset it. rssiValues is taken from the tag item.
 */
using System;
using System.Collections.Generic;

namespace NORTAVIO
{
	/// <summary>
	/// Representation of a buffer read mode (BRM) item.
	/// </summary>
	public class BrmItem
	{
		/// <summary>
		/// Native record for the whole item; Brm.createTagHandler reads its tag record and
		/// getIddAsString reads its IDD bytes.
		/// </summary>
		internal Native_NORTAVIO_BrmItem internalBrmItem;
		internal TagItem m_tag;
		private DateTime m_dateTime;
		private SectorDataBlocks m_dataBlocks;
		private SectorAntennas m_antennas;
		private SectorInput m_input;
		private SectorMac m_mac;
		private SectorScannerId m_scannerId;
		private SectorDirection m_direction;
		/// <summary>
		/// Tag information.
		/// </summary>
		/// <returns>A TagItem instance.</returns>
		public TagItem tag()
		{
			return m_tag;
		}
		/// <summary>
		/// Data block sector.
		/// </summary>
		/// <returns>A SectorDataBlocks instance.</returns>
		public SectorDataBlocks dataBlocks()
		{
			return m_dataBlocks;
		}
		/// <summary>
		/// Date and time sector.
		/// </summary>
		/// <returns>A DateTime instance.</returns>
		public DateTime dateTime()
		{
			return m_dateTime;
		}
		/// <summary>
		/// Antenna section.
		/// </summary>
		/// <returns>A SectorAntennas instance.</returns>
		public SectorAntennas antennas()
		{
			return m_antennas;
		}
		/// <summary>
		/// Input section.
		/// 
		/// Available when an iPAC is connected.
		/// </summary>
		/// <returns>A SectorInput instance.</returns>
		public SectorInput input()
		{
			return m_input;
		}
		/// <summary>
		/// MAC address section.
		/// </summary>
		/// <returns>A SectorMac instance.</returns>
		public SectorMac mac()
		{
			return m_mac;
		}
		/// <summary>
		/// Scanner ID section.
		/// </summary>
		/// <returns>A SectorScannerId instance.</returns>
		public SectorScannerId scannerId()
		{
			return m_scannerId;
		}
		/// <summary>
		/// Movement direction section.
		/// </summary>
		/// <returns>A SectorDirection instance.</returns>
		public SectorDirection direction()
		{
			return m_direction;
		}
		/// <summary>
		/// Returns all RSSI values if any.
		/// </summary>
		/// <returns>An array with RSSI values.</returns>
		public List<RssiItem> rssiValues()
		{
			return m_tag.rssiValues();
		}
		/// <summary>
		/// Created by Brm.popItem only after the native queue has filled the record.
		/// </summary>
		internal BrmItem(ref Native_NORTAVIO_BrmItem nativeBrmItem)
		{
			internalBrmItem = nativeBrmItem;
			// Sections are built from the stored field rather than the parameter, so they all
			// derive from the record this object keeps.
			m_tag = new TagItem(ref internalBrmItem.m_tag);
			m_dataBlocks = new SectorDataBlocks(ref internalBrmItem.m_dataBlocks);
			m_dateTime = new DateTime(ref internalBrmItem.m_dateTime);
			m_antennas = new SectorAntennas(ref internalBrmItem.m_antennas);
			m_input = new SectorInput(ref internalBrmItem.m_input);
			m_mac = new SectorMac(ref internalBrmItem.m_mac);
			m_scannerId = new SectorScannerId(ref internalBrmItem.m_scannerId);
			m_direction = new SectorDirection(ref internalBrmItem.m_direction);
		}
		/// <summary>
		/// Formats only the first m_iddSize bytes of the IDD buffer as hyphen-separated hex; e.g.
		/// bytes E0 04 01 with size 3 give "E0-04-01".
		/// </summary>
		internal String getIddAsString()
		{
			return BitConverter.ToString(internalBrmItem.m_tag.m_idd, 0, (Int32)internalBrmItem.m_tag.m_iddSize);
		}
		/// <summary>
		/// Represents the data blocks of the transponder if any was read.
		/// </summary>
		public class SectorDataBlocks
		{
			/// <summary>
			/// Native data-block section; buffer, block size and count are read from it unchanged.
			/// </summary>
			internal Native_NORTAVIO_BrmItem_SectorDataBlocks internalSectorDataBlocks;
			internal SectorDataBlocks(ref Native_NORTAVIO_BrmItem_SectorDataBlocks sectorDataBlocks)
			{
				internalSectorDataBlocks = sectorDataBlocks;
			}
			/// <summary>
			/// Returns the data block content.
			/// </summary>
			/// <returns>Copy of the read data block content.</returns>
			public byte[] blocks()
			{
				// The byte count is cast to Int32 and that many bytes are copied into a new array,
				// so changes to the result do not touch the item. No bytes give an empty array.
				Int32 size = (Int32)internalSectorDataBlocks.m_blocksSize;
				byte[] data = new byte[size];
				if (size > 0)
					Array.Copy(internalSectorDataBlocks.m_blocks, 0, data, 0, size);
				return data;
			}
			/// <summary>
			/// Returns the size of each data block.
			/// </summary>
			/// <returns>Data block size.</returns>
			public UInt64 blockSize()
			{
				return (UInt64)internalSectorDataBlocks.m_blockSize;
			}
			/// <summary>
			/// Returns the number of data blocks.
			/// </summary>
			/// <returns>Number of data blocks.</returns>
			public UInt64 blockCount()
			{
				return (UInt64)internalSectorDataBlocks.m_blockCount;
			}
			/// <summary>
			/// Resets this section.
			/// </summary>
			public void clear()
			{
				// The reset is done by the native layer on this section's record.
				NativeMethods.nortavio_BrmItem_SectorDataBlocks_clear(ref internalSectorDataBlocks);
			}
			/// <summary>
			/// Returns true if the content of this section is valid.
			/// </summary>
			/// <returns>True or false.</returns>
			public Boolean isValid()
			{
				// Valid needs both a block buffer and a nonzero byte count, so a section with a
				// buffer but size zero counts as empty.
				if ((internalSectorDataBlocks.m_blocks != null) && ((UInt64)internalSectorDataBlocks.m_blocksSize != 0))
					return true;
				else
					return false;
			}
		}
		/// <summary>
		/// The antenna section.
		/// 
		/// Block antenna and tag statistics.
		/// </summary>
		public class SectorAntennas
		{
			internal Native_NORTAVIO_BrmItem_SectorAntennas internalSectorAntennas;
			internal SectorAntennas(ref Native_NORTAVIO_BrmItem_SectorAntennas sectorAntennas)
			{
				internalSectorAntennas = sectorAntennas;
			}
			/// <summary>
			/// Returns the scanned antenna.
			/// </summary>
			/// <returns>The antenna value.</returns>
			public UInt32 antennas()
			{
				return internalSectorAntennas.m_antennas;
			}
			/// <summary>
			/// Returns the number of scanned tags.
			/// </summary>
			/// <returns>Number of scanned tags.</returns>
			public UInt64 tagCount()
			{
				return (UInt64)internalSectorAntennas.m_tagCount;
			}
			/// <summary>
			/// Returns the maximum value of RSSI.
			/// </summary>
			/// <returns>RSSI values range -16 .. +16 dbm.</returns>
			public Int32 rssiMax()
			{
				return internalSectorAntennas.m_rssiMax;
			}
			/// <summary>
			/// Returns the average value of RSSI.
			/// </summary>
			/// <returns>RSSI values range -16 .. +16 dbm.</returns>
			public Int32 rssiAvg()
			{
				return internalSectorAntennas.m_rssiAvg;
			}
			/// <summary>
			/// Clears this section.
			/// </summary>
			public void clear()
			{
				NativeMethods.nortavio_BrmItem_SectorAntennas_clear(ref internalSectorAntennas);
			}
			/// <summary>
			/// Checks this section for valid content.
			/// </summary>
			/// <returns>True or false.</returns>
			public Boolean isValid()
			{
				// An antenna value of zero means no antenna data was delivered, and isTagStatistic
				// then reports false as well.
				if (internalSectorAntennas.m_antennas != 0)
					return true;
				else
					return false;
			}
			/// <summary>
			/// Checks if this is tag statistic section.
			/// </summary>
			/// <returns>True or false.</returns>
			public Boolean isTagStatistic()
			{
				// A tag-statistic section is a valid one that also carries a positive tag count;
				// e.g. antennas 1 with tag count 3 qualifies, while the same with tag count 0 does
				// not.
				if (isValid())
				{
					if ((Int32)internalSectorAntennas.m_tagCount > 0)
						return true;
				}
				return false;
			}
		}
		/// <summary>
		/// Input data section.
		/// 
		/// Available when using an iPAC.
		/// For details see NORTAVIO::ReaderType::ReaderHasDigitalInput.
		/// </summary>
		public class SectorInput
		{
			internal Native_NORTAVIO_BrmItem_SectorInput internalSectorInput;
			internal SectorInput(ref Native_NORTAVIO_BrmItem_SectorInput sectorInput)
			{
				internalSectorInput = sectorInput;
			}
			/// <summary>
			/// Returns the digital invidual input value(s).
			/// 
			/// This all depends on the data block bit mask.
			/// </summary>
			/// <returns>Returns the digital input value.</returns>
			public UInt32 input()
			{
				return internalSectorInput.m_input;
			}
			/// <summary>
			/// Returns the input state (condition).
			/// 
			/// The following input states are possible:
			/// 
			/// - 0 .. Disabled/undefined
			/// - 1 .. Enter input state
			/// - 2 .. Exit input state
			/// - 3 .. Both input states
			/// </summary>
			/// <returns>Returns the input state (condition).</returns>
			public Int32 state()
			{
				return internalSectorInput.m_state;
			}
			/// <summary>
			/// Clear this section.
			/// </summary>
			public void clear()
			{
				NativeMethods.nortavio_BrmItem_SectorInput_clear(ref internalSectorInput);
			}
			/// <summary>
			/// Checks this section for valid content.
			/// </summary>
			/// <returns>True or false.</returns>
			public Boolean isValid()
			{
				// A negative state marks the section as not delivered; the defined input states 0
				// to 3 all count as valid.
				return (internalSectorInput.m_state >= 0);
			}
		}
		/// <summary>
		/// MAC sub-section.
		/// </summary>
		public class SectorMac
		{
			internal Native_NORTAVIO_BrmItem_SectorMac internalSectorMac;
			internal SectorMac(ref Native_NORTAVIO_BrmItem_SectorMac sectorMac)
			{
				internalSectorMac = sectorMac;
			}
			/// <summary>
			/// Returns the MAC address.
			/// </summary>
			/// <returns>Six byte array with MAC address content.</returns>
			public byte[] macAddress()
			{
				// Returns the section's own array rather than a copy, so writing into it changes
				// this item.
				return internalSectorMac.m_macAddress;
			}
			/// <summary>
			/// Clears the MAC address.
			/// </summary>
			public void clear()
			{
				Internal.ArrayHelper.Fill<byte>(internalSectorMac.m_macAddress, 0);
			}
			/// <summary>
			/// Checks if this section has valid content.
			/// </summary>
			/// <returns>True or false.</returns>
			public Boolean isValid()
			{
				// Looks only at the first six bytes; any nonzero byte makes the address valid, and
				// an all-zero address counts as not delivered.
				for (int i = 0; i < NativeRecordSizes.NORTAVIO_MAC_LEN; i++)
				{
					if (internalSectorMac.m_macAddress[i] != 0)
						return true;
				}
				return false;
			}
			/// <summary>
			/// Checks if this is a SELRETEC MAC address.
			/// </summary>
			/// <returns>True or false.</returns>
			public Boolean isSelretecMacAddress()
			{
				// The check is handed to Internal.FeHelper together with the raw bytes.
				return Internal.FeHelper.isSelretecMacAddress(internalSectorMac.m_macAddress);
			}
			/// <summary>
			/// Returns the contained MAC address.
			/// </summary>
			/// <returns>The MAC address as string.</returns>
			public String toString()
			{
				// Formatting is left to Internal.FeHelper, which is given the raw bytes.
				return Internal.FeHelper.macAddressToString(internalSectorMac.m_macAddress);
			}
		}
		/// <summary>
		/// This section represents the reader ID of type scanner ID or device ID.
		/// </summary>
		public class SectorScannerId
		{
			internal Native_NORTAVIO_BrmItem_SectorScannerId internalSectorScannerId;
			/// <summary>
			/// Scanner ID (Scan-ID).
			/// </summary>
			public const Int32 TypeScannerId = 0;
			/// <summary>
			/// Device ID (Dev-ID).
			/// </summary>
			public const Int32 TypeDeviceId = 1;
			internal SectorScannerId(ref Native_NORTAVIO_BrmItem_SectorScannerId sectorScannerId)
			{
				internalSectorScannerId = sectorScannerId;
			}
			/// <summary>
			/// Returns the type of Id (BrmItem::SectorScannerId::TypeScannerId or BrmItem::SectorScannerId::TypeDeviceId).
			/// </summary>
			/// <returns>BrmItem::SectorScannerId::TypeScannerId or BrmItem::SectorScannerId::TypeDeviceId.</returns>
			public Int32 type()
			{
				return internalSectorScannerId.m_type;
			}
			/// <summary>
			/// Returns the Scanner ID (Scan-Id or Dev-ID), depending on type().
			/// </summary>
			/// <returns>Scanner ID or a Device ID if any otherwise an empty string.</returns>
			public String scannerId()
			{
				return internalSectorScannerId.m_scannerId;
			}
			/// <summary>
			/// Clears the contents of this section.
			/// </summary>
			public void clear()
			{
				// Type -1 matches neither TypeScannerId nor TypeDeviceId and makes isValid report
				// false.
				internalSectorScannerId.m_type = -1;
				NativeMethods.nortavio_BrmItem_SectorScannerId_clear(ref internalSectorScannerId);
			}
			/// <summary>
			/// Checks this section for valid content.
			/// </summary>
			/// <returns>True or false.</returns>
			public Boolean isValid()
			{
				// Only a type of zero or more counts as valid, which covers TypeScannerId and
				// TypeDeviceId.
				return internalSectorScannerId.m_type >= 0;
			}
		}
		/// <summary>
		/// Represents the movement direction.
		/// </summary>
		public class SectorDirection
		{
			internal Native_NORTAVIO_BrmItem_SectorDirection internalSectorDirection;
			/// <summary>
			/// Direction detection is disabled.
			/// </summary>
			public const Int32 DetectionDisabled = 0;
			/// <summary>
			/// Direction detection is 1.
			/// </summary>
			public const Int32 Direction1 = 1;
			/// <summary>
			/// Direction detection is 2.
			/// </summary>
			public const Int32 Direction2 = 2;
			internal SectorDirection(ref Native_NORTAVIO_BrmItem_SectorDirection sectorDirection)
			{
				internalSectorDirection = sectorDirection;
			}
			/// <summary>
			/// Returns the movement direction (BrmItem::SectorDirection::DetectionDisabled, BrmItem::SectorDirection::Direction1 or BrmItem::SectorDirection::Direction2)
			/// </summary>
			/// <returns>BrmItem::SectorDirection::DetectionDisabled, BrmItem::SectorDirection::Direction1 or BrmItem::SectorDirection::Direction2</returns>
			public Int32 direction()
			{
				return internalSectorDirection.m_direction;
			}
			/// <summary>
			/// Clears the contents of this section.
			/// </summary>
			public void clear()
			{
				// -1 lies outside the three defined direction values, so after clear isValid and
				// all three is* checks return false.
				internalSectorDirection.m_direction = -1;
			}
			/// <summary>
			/// Checks this section for valid content
			/// </summary>
			/// <returns>True or false.</returns>
			public Boolean isValid()
			{
				// DetectionDisabled (0) still counts as valid content; only negative values mark
				// the section as empty.
				return internalSectorDirection.m_direction >= 0;
			}
			/// <summary>
			/// Returns true if direction detection is disabled.
			/// </summary>
			/// <returns>True or false.</returns>
			public Boolean isDetectionDisabled()
			{
				return internalSectorDirection.m_direction == DetectionDisabled;
			}
			/// <summary>
			/// Returns true if direction detection is 1.
			/// </summary>
			/// <returns>True or false.</returns>
			public Boolean isDirection1()
			{
				return internalSectorDirection.m_direction == Direction1;
			}
			/// <summary>
			/// Returns true if direction detection is 2.
			/// </summary>
			/// <returns>True or false.</returns>
			public Boolean isDirection2()
			{
				return internalSectorDirection.m_direction == Direction2;
			}
		}
	}
}
