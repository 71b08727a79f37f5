/*
 * Defines the password numbers that the STM subclasses pass to their native password and sector
 * calls: Password_CFG is 0, and Password1 to Password3 are 1 to 3.
 */
namespace NORTAVIO
    {
    namespace TagHandler
        {
        /// <summary>
        /// STM specific implementation of ISO 15693 tag.
        /// </summary>
        public class ThIso15693_STM : ThIso15693
            {
            public enum PasswordNumber
                {
                Password_CFG = 0,
                Password1    = 1,
                Password2    = 2,
                Password3    = 3
                }
            }
        }
    }
