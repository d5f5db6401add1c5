/*
 * Checks the login flow from the main window and from each screen's Logout, using ScreenTest's
 * When to act on modal forms that ShowDialog would otherwise block on. Each flow nests two When
 * calls. The outer one waits for the login and scans a code. The inner one is registered before
 * that scan, so it catches the screen the login opens, records the session user and closes the
 * screen, letting every ShowDialog return.
 */
using System;
using Xunit;

namespace OBRIDOR.Tests
{
    public class LoginTests : ScreenTest
    {
        [Theory]
        [InlineData("btnCheckin", typeof(frmCheckin))]
        [InlineData("btnTransfer", typeof(frmTransfer))]
        [InlineData("btnUnpack", typeof(frmUnpack))]
        public void MainWindowLoginOpensTheScreenWithTheCodeAsUser(string button, Type screen)
        {
            frmMain main = Open(new frmMain());
            string user = null;
            When(typeof(frmLogin), login =>
            {
                // This is registered before the scan because the scan's Enter opens the screen
                // modally and does not return until the screen closes.
                When(screen, opened => { user = frmMain.cFig.ListUser[0]; opened.Close(); });
                Scan(login, "txtUser", "OP7");
            });
            // PerformClick returns only after the login and its screen have closed, so the asserts
            // see the final session state.
            Field<System.Windows.Forms.Button>(main, button).PerformClick();

            Assert.Equal("OP7", user);
            Assert.Equal("OP7", frmMain.cFig.lastUser);
            Assert.Single(frmMain.cFig.ListUser);
            Assert.Empty(Messages);
        }

        [Fact]
        public void EmptyCodeIsRefusedAndLoginStays()
        {
            frmLogin login = Open(new frmLogin());
            Scan(login, "txtUser", "");

            Assert.Equal(new[] { "Operator code is null" }, Messages);
            Assert.True(login.Visible);
            // The refused code must leave the user list of this test's fresh Config untouched.
            Assert.Empty(frmMain.cFig.ListUser);
        }

        [Theory]
        [InlineData(typeof(frmCheckin), "menuItem5")]
        [InlineData(typeof(frmTransfer), "menuItem3")]
        [InlineData(typeof(frmUnpack), "menuItem4")]
        public void LogoutReopensLoginForTheSameScreen(Type screen, string logout)
        {
            Login("OP1");
            System.Windows.Forms.Form form = Open((System.Windows.Forms.Form)Activator.CreateInstance(screen));
            string user = null;
            When(typeof(frmLogin), login =>
            {
                When(screen, opened => { user = frmMain.cFig.ListUser[0]; opened.Close(); });
                Scan(login, "txtUser", "OP2");
            });
            Click(form, logout);

            // Logout is expected to dispose the screen and open a new login for the same screen,
            // which the OP2 scan then completes.
            Assert.True(form.IsDisposed);
            Assert.Equal("OP2", user);
        }

        [Theory]
        [InlineData(typeof(frmCheckin), "menuItem2")]
        [InlineData(typeof(frmTransfer), "menuItem2")]
        [InlineData(typeof(frmUnpack), "menuItem3")]
        public void CloseClosesTheScreen(Type screen, string close)
        {
            System.Windows.Forms.Form form = Open((System.Windows.Forms.Form)Activator.CreateInstance(screen));
            Click(form, close);

            Assert.True(form.IsDisposed);
        }
    }
}
