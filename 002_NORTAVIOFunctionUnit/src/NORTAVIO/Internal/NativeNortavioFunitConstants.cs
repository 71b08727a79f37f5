/*
 * Holds four integer length limits, all 255, for the channel list and the description text of a
 * unit address. The longer and shorter names come in pairs with equal values, so either name gives
 * the same limit.
 */
namespace NORTAVIO.Internal {
	internal class NativeNortavioFunitConstants
	{
        /// Native C++ NORTAVIO_FUNIT_FUNIT_ADDRESS_CHANNELS_MAX_LENGTH constant
        public const int NORTAVIO_FUNIT_FUNIT_ADDRESS_CHANNELS_MAX_LENGTH = 255;
        /// Native C++ NORTAVIO_FUNIT_FUNIT_ADDRESS_DESCRIPTION_MAX_LENGTH constant
        public const int NORTAVIO_FUNIT_FUNIT_ADDRESS_DESCRIPTION_MAX_LENGTH = 255;
        /// Native C++ NORTAVIO_FUNIT_ADDRESS_CHANNELS_MAX_LENGTH constant
        public const int NORTAVIO_FUNIT_ADDRESS_CHANNELS_MAX_LENGTH = 255;
        /// Native C++ NORTAVIO_FUNIT_ADDRESS_DESCRIPTION_MAX_LENGTH constant
        public const int NORTAVIO_FUNIT_ADDRESS_DESCRIPTION_MAX_LENGTH = 255;

	}
}
