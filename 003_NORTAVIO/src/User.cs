/*
 * Holds one reader account (username, password, authentication level and permission bit flags) in
 * a native-layout record, internalUser. UserManagement passes that record by reference to the
 * native add call and fills it from the native user list. Outside this assembly the factory
 * methods are the only way to set its fields. Each factory starts from an empty record and writes
 * all four fields, choosing the level and flags by the kind of account.
 */
namespace NORTAVIO
{
    public class User
    {

        /// <summary>
        /// These levels are written to m_authentLevel by the factories below: createAdmin uses
        /// AuthLevelAdmin, createUser uses AuthLevelUser1 and createUserLlrp uses AuthLevelLlrp.
        /// </summary>
        public const int AuthLevelAdmin = 15;
        public const int AuthLevelUser1 = 1;
        public const int AuthLevelLlrp = 2;

        /// <summary>
        /// 1 = Permission flag to configure host interface (LLRP, HTTP, SSH, I/O, etc).
        /// </summary>
        public const uint PermHostInterface = 1 << 0;
        /// <summary>
        /// 2 = Permission flag to configure air interface (antenna, transponder model profiles etc).
        /// </summary>
        public const uint PermAirInterface = 1 << 1;
        /// <summary>
        /// 4 = Permission flag to change application parameters (tag filter for dynamic or static memory read or write commands).
        /// </summary>
        public const uint PermApplication = 1 << 2;
        /// <summary>
        /// 8 = Permission flag to configure device (network ip address, WLAN, etc).
        /// </summary>
        public const uint PermDevice = 1 << 3;
        /// <summary>
        /// 16 = Permission flag to manage profiles (store and load reader profiles).
        /// </summary>
        public const uint PermProfiles = 1 << 4;
        /// <summary>
        /// Permission flag to configure anything.
        /// </summary>
        public const uint PermAll = ~((uint)0) >> 1;
        internal Native_NORTAVIO_User internalUser;
        public User()
        {
            this.internalUser = new Native_NORTAVIO_User();
        }
        /// <summary>
        /// Wraps a record read from the native user list; UserManagement.getUsers builds its result
        /// with this constructor.
        /// </summary>
        internal User(ref Native_NORTAVIO_User nativeUser)
        {
            this.internalUser = nativeUser;
        }
        /// <summary>
        /// Returns if the user object is valid at the time.
        /// </summary>
        /// <returns></returns>
        public bool isValid()
        {
            // Valid means a username is set and at least one permission bit is on. So a
            // default-constructed User reports false, and so does one from createUserLlrp, which
            // stores flags 0.
            return !((this.internalUser.m_username == null) || (this.internalUser.m_permissionFlags == 0));
        }
        public string username()
        {
            return this.internalUser.m_username;
        }
        public string password()
        {
            return this.internalUser.m_password;
        }
        public int authentLevel()
        {
            return this.internalUser.m_authentLevel;
        }
        public uint permissionFlags()
        {
            return this.internalUser.m_permissionFlags;
        }
        public static User createAdmin(string username, string password)
        {
            User newUser = new User();
            newUser.internalUser.m_username = username;
            newUser.internalUser.m_password = password;
            newUser.internalUser.m_authentLevel = AuthLevelAdmin;
            // PermAll is ~0u >> 1, which is 0xFFFFFFFF shifted right once, giving 0x7FFFFFFF.
            // Every bit but the top one is set, and UserManagement reserves that top bit as
            // InvalidPermFlags, so an admin's flags never equal that marker.
            newUser.internalUser.m_permissionFlags = PermAll;
            return newUser;
        }
        public static User createUser(string username, string password, uint permissionFlags)
        {
            User newUser = new User();
            newUser.internalUser.m_username = username;
            newUser.internalUser.m_password = password;
            newUser.internalUser.m_authentLevel = AuthLevelUser1;
            newUser.internalUser.m_permissionFlags = permissionFlags;
            return newUser;
        }
        public static User createUserLlrp(string username, string password)
        {
            User newUser = new User();
            newUser.internalUser.m_username = username;
            newUser.internalUser.m_password = password;
            newUser.internalUser.m_authentLevel = AuthLevelLlrp;
            newUser.internalUser.m_permissionFlags = 0;
            return newUser;
        }
    }
}
