/*
 * Tests of UserManagement and User through the library's classes against the nortavio-c-api
 * stand-in: login with the reader's administrator, managing users, and the permission checks.
 */
using System.Collections.Generic;
using Xunit;

namespace NORTAVIO.Tests
{
    /// <summary>
    /// Shares the "Native" collection so these tests do not run at the same time as others that
    /// rewrite the field file.
    /// </summary>
    [Collection("Native")]
    public class UserManagementTests
    {
        [Fact]
        public void AdministratorManagesUsers()
        {
            // The admin setting gives the reader an administrator with the name root and the
            // password secret.
            FieldFile.Write("reader usb=0001E240 type=0x0105 serial=SIM-USERS-1 admin=root:secret");
            using (ReaderModule reader = FieldFile.Connect())
            {
                UserManagement users = reader.userManagement();
                // Any change before a login is refused with UserLoginRequired.
                Assert.Equal(ReaderStatus.UserLoginRequired, users.addUser(User.createUser("ann", "pw", User.PermAirInterface)));
                Assert.Equal(ReaderStatus.UserLoginError, users.readerLogin("root", "wrong"));
                Assert.Equal(ErrorCode.Ok, users.readerLogin("root", "secret"));
                Assert.Equal(ErrorCode.Ok, users.addUser(User.createUser("ann", "pw", User.PermAirInterface)));
                // A name that already exists is refused, even with a different password and
                // different permissions.
                Assert.Equal(ErrorCode.CommandParameter, users.addUser(User.createUser("ann", "pw2", User.PermDevice)));

                // The two-argument form changes only the password; the permissions stay
                // PermAirInterface, as the check two lines down shows.
                Assert.Equal(ErrorCode.Ok, users.changeUser("ann", "pw2"));
                List<User> list = new List<User>();
                Assert.Equal(ErrorCode.Ok, users.getUsers(list));
                // The administrator is listed first, followed by the added user.
                Assert.Equal(new[] { "root", "ann" }, list.ConvertAll(u => u.username()));
                Assert.Equal(User.PermAirInterface, list[1].permissionFlags());
                Assert.Equal(ErrorCode.Ok, users.changeUser("ann", "pw2", User.PermDevice));
                // The list is filled again rather than added to; the check below reads index 1 as
                // ann.
                users.getUsers(list);
                Assert.Equal(User.PermDevice, list[1].permissionFlags());

                Assert.Equal(ErrorCode.Ok, users.removeUser("ann"));
                // Removing a name that is no longer there is refused with CommandParameter.
                Assert.Equal(ErrorCode.CommandParameter, users.removeUser("ann"));
                Assert.Equal(ErrorCode.Ok, users.readerLogout());
                Assert.Equal(ReaderStatus.UserLogoutError, users.readerLogout());
                Assert.Equal(ReaderStatus.UserLoginRequired, users.getUsers(list));
                // A refused getUsers still leaves the list empty, not holding the two users from
                // before.
                Assert.Empty(list);
            }
        }

        [Fact]
        public void OneSessionAtATimeAndOnlyAdministratorsChangeUsers()
        {
            // With no admin setting, the login with admin/admin below succeeds.
            FieldFile.Write("reader usb=0001E240 type=0x0105 serial=SIM-USERS-2");
            // Two connections to the same reader, so each has its own login session.
            using (ReaderModule admin = FieldFile.Connect())
            using (ReaderModule other = FieldFile.Connect())
            {
                Assert.Equal(ErrorCode.Ok, admin.userManagement().readerLogin("admin", "admin"));
                Assert.Equal(ErrorCode.Ok, admin.userManagement().addUser(User.createUser("bob", "pw", User.PermApplication)));

                UserManagement users = other.userManagement();
                // While the first connection is logged in, a login from the second one is blocked.
                Assert.Equal(ReaderStatus.UserLoginBlocked, users.readerLogin("bob", "pw"));
                // The third argument set to true forces the login and takes over the session held
                // by the first connection.
                Assert.Equal(ErrorCode.Ok, users.readerLogin("bob", "pw", true));
                // bob holds only PermApplication, and the removal is refused with
                // UserLoginRequired.
                Assert.Equal(ReaderStatus.UserLoginRequired, users.removeUser("admin"));
                // The first connection lost its session to the forced login, so its logout fails.
                Assert.Equal(ReaderStatus.UserLogoutError, admin.userManagement().readerLogout());
            }
        }
    }
}
