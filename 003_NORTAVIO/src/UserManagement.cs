/*
 * Runs account commands on the reader named by readerHandle, which internal code supplies at
 * construction, by forwarding each call to the native nortavio-c-api library. Most methods return
 * the native Int32 status unchanged, so callers must check it themselves. Only getUsers does work
 * on the managed side: it copies the native user array into User objects and then hands the array
 * back to the library to free. Strings cross the boundary as null-terminated ANSI (LPStr), and
 * addUser passes the User's internal record by reference.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using NORTAVIO.Core;
namespace NORTAVIO
{
    public class UserManagement
    {
        /// <summary>
        /// 0x80000000 = Use value of last active permission flags if changing user.
        /// </summary>
        public const uint InvalidPermFlags = 1u << 31;

        private Int32 readerHandle;
        internal UserManagement(Int32 readerHandle)
        {
            this.readerHandle = readerHandle;
        }

        /// <summary>
        /// userBase_Login -> login on reader
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="forceLogin"></param>
        /// <returns></returns>
        public Int32 readerLogin(string username, string password, bool forceLogin)
        {
            return NativeMethods.nortavio_userMng_readerLogin(readerHandle, username, password, forceLogin);
        }
        public Int32 readerLogin(string username, string password)
        {
            // Same as the three-argument form with forceLogin set to false.
            return readerLogin(username, password, false);
        }
        /// <summary>
        /// userBase_Logout -> logout reader
        /// </summary>
        /// <returns></returns>
        public Int32 readerLogout()
        {
            return NativeMethods.nortavio_userMng_readerLogout(readerHandle);
        }

        /// <summary>
        /// user_addUser -> adds a user at the reader (requires admin permission)
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public Int32 addUser(User user)
        {
            return NativeMethods.nortavio_userMng_addUser(readerHandle, ref user.internalUser);
        }
        /// <summary>
        /// user_removeUser -> remove a user at the reader (requires admin permission)
        /// </summary>
        /// <param name="username"></param>
        /// <returns></returns>
        public Int32 removeUser(string username)
        {
            return NativeMethods.nortavio_userMng_removeUser(readerHandle, username);
        }
        /// <summary>
        /// userBase_getUsers -> returns list of users
        /// </summary>
        /// <param name="userList"></param>
        /// <returns></returns>
        public Int32 getUsers(List<User> userList)
        {
            // The list is cleared first, so on any nonzero return the caller's list is empty
            // rather than holding stale entries.
            userList.Clear();
            IntPtr nativeUserArray = IntPtr.Zero;
            Int32 nativeUserCount = 0;
            Int32 errorCode = NativeMethods.nortavio_userMng_getUsers(readerHandle, out nativeUserArray, out nativeUserCount);
            // Returning here skips the try/finally below, so freeUserArray is called only after a
            // successful fetch.
            if (errorCode != ErrorCode.Ok)
            {
                return errorCode;
            }
            try
            {
                for (Int32 i = 0; i < nativeUserCount; i++)
                {
                    // Element i lies i struct sizes past the start; for example, with i = 2 the
                    // read starts at nativeUserArray + 2 * Marshal.SizeOf<Native_NORTAVIO_User>().
                    // A count of zero or less adds nothing.
                    Native_NORTAVIO_User nativeUser = Marshal.PtrToStructure<Native_NORTAVIO_User>(
                        IntPtr.Add(nativeUserArray, i * Marshal.SizeOf<Native_NORTAVIO_User>()));
                    userList.Add(new User(ref nativeUser));
                }
            }
            finally
            {
                // This runs even if marshaling an element throws, so the native array is released
                // on both paths once it has been obtained.
                NativeMethods.nortavio_userMng_freeUserArray(nativeUserArray);
            }
            // Success always reports 0, the same value the check above treats as success.
            return ErrorCode.Ok;
        }
        /// <summary>
        /// user_changeUser -> changing password or permission flags of user (requires admin permission)
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="permissionFlags"></param>
        /// <returns></returns>
        public Int32 changeUser(string username, string password, uint permissionFlags)
        {
            return NativeMethods.nortavio_userMng_changeUser(readerHandle, username, password, permissionFlags);
        }
        public Int32 changeUser(string username, string password)
        {
            // Passes InvalidPermFlags so only the password gets a new value and the flags keep
            // their last active setting.
            return changeUser(username, password, InvalidPermFlags);
        }

        internal static class NativeMethods
        {
            /// <summary>
            /// Every import loads nortavio-c-api. A C# bool such as forceLogin is marshaled by
            /// default as a 4-byte Win32 BOOL, and getUsers treats an Int32 result of 0 as success.
            /// </summary>
            [DllImport(NativeLib.Name)]
            internal static extern Int32 nortavio_userMng_readerLogin(Int32 handle, [MarshalAs(UnmanagedType.LPStr)]string username, [MarshalAs(UnmanagedType.LPStr)]string password, bool forceLogin);

            [DllImport(NativeLib.Name)]
            internal static extern Int32 nortavio_userMng_readerLogout(Int32 handle);

            [DllImport(NativeLib.Name)]
            internal static extern Int32 nortavio_userMng_addUser(Int32 handle, ref Native_NORTAVIO_User user);

            [DllImport(NativeLib.Name)]
            internal static extern Int32 nortavio_userMng_removeUser(Int32 handle, [MarshalAs(UnmanagedType.LPStr)]string username);

            [DllImport(NativeLib.Name)]
            internal static extern Int32 nortavio_userMng_getUsers(Int32 handle, out IntPtr userArray, out Int32 userCount);

            [DllImport(NativeLib.Name)]
            internal static extern Int32 nortavio_userMng_changeUser(Int32 handle, [MarshalAs(UnmanagedType.LPStr)]string username, [MarshalAs(UnmanagedType.LPStr)]string password, uint permissionFlags);

            [DllImport(NativeLib.Name)]
            internal static extern void nortavio_userMng_freeUserArray(IntPtr userArray);
        }
    }
}
