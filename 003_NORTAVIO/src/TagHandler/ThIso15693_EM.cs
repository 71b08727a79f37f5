namespace NORTAVIO
    {
    namespace TagHandler
        {
        /// <summary>
        /// EM specific implementation of ISO 15693 tag.
        /// </summary>
        public class ThIso15693_EM : ThIso15693
            {
            }
        }
    }
