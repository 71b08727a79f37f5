namespace NORTAVIO
    {
    namespace TagHandler
        {
        /// <summary>
        /// Fujitsu specific implementation of ISO 15693 tag.
        /// </summary>
        public class ThIso15693_Fujitsu : ThIso15693
            {
            }
        }
    }
