namespace NORTAVIO
    {
    namespace TagHandler
        {
        /// <summary>
        /// STM32LRIS64K specific implementation of ISO 15693 tag.
        /// </summary>
        public class ThIso15693_STM_LRIS64K : ThIso15693_STM_M24LR64R // code and interface is nearly identical
            {
            }
        }
    }
