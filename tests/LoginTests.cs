/*
 * Covers the login scene: the version check and updater, login success and refusals, an
 * unreachable server, saved credentials and the keep-alive timer. Session(start: false) lets a
 * test stop the server before the program starts.
 */
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LoginTests
    {
        [Fact]
        public void VersionCheckShowsBothVersions()
        {
            using var s = new Session();
            s.Run("wait 0.2");
            // Session's default version 34 matches the running one, so no error box shows.
            Assert.Equal("Server Version: 34" + System.Environment.NewLine + "Running Version: 34", s.Text("lblVersionInfo"));
            Assert.False(s.Active("ErrorMsgBox"));
        }

        [Fact]
        public void NewerServerVersionLeadsToTheUpdater()
        {
            // A server version above the running one brings the update prompt, and OK switches to
            // the updater scene and opens the download URL.
            using var s = new Session(version: 35);
            s.Run("wait 0.2");
            Assert.Equal("New version available.", s.Text("ErrorMsgBox/txtCaption"));
            Assert.Equal("Update", s.Text("btnOk/Text"));
            s.Run("click btnOk", "wait 0.1");
            Assert.Equal("sceneUpdater", Runtime.ActiveScene);
            Assert.EndsWith("belvedex.apk", Application.OpenedURLs.Last());
        }

        [Fact]
        public void GoodCredentialsOpenTheBoard()
        {
            using var s = new Session();
            s.Login();
            Assert.Contains("RetailerVersionIDUpdate", s.Server.Requests);
        }

        [Fact]
        public void LoginRefusalsShowTheirMessages()
        {
            using var s = new Session();
            s.Run("wait 0.2", "type TextEmail R001", "type TextPassword wrong", "key Return", "wait 0.1");
            Assert.Equal("Invalid retailer code or password.", s.Text("PopupDialog/txtMessage"));
            // Clearing the password gives the required-field message, and the scene stays at
            // login.
            s.Run("type TextPassword ", "call LoginScript.LoginValidate");
            Assert.Equal("Required field.", s.Text("PopupDialog/txtMessage"));
            Assert.Equal("sceneLogin", Runtime.ActiveScene);
        }

        [Fact]
        public void ServerDownShowsNetworkIssue()
        {
            using var s = new Session(start: false);
            // The server is stopped first so the program's startup requests fail.
            s.Server.Stop();
            Player.Program.Start();
            s.Run("wait 0.2");
            Assert.True(s.Active("ErrorMsgBox"));
            Assert.Equal("Network issue.", s.Text("ErrorMsgBox/txtCaption"));
        }

        [Fact]
        public void SavedCredentialsFillTheFieldsAtTheNextStart()
        {
            using var s = new Session();
            s.Run("type TextEmail R002", "type TextPassword pass2", "call LoginScript.SaveCredential");
            Assert.Equal("Successfully saved.", s.Text("PopupDialog/txtMessage"));
            // The prefs are reloaded from disk before the restart, so the filled fields prove the
            // credentials were stored.
            PlayerPrefs.Reload();
            Player.Program.Start();
            s.Run("wait 0.1");
            Assert.Equal("R002", s.Text("TextEmail"));
            Assert.Equal("pass2", s.Text("TextPassword"));
        }

        [Fact]
        public void KeepAliveCallsEvery45Seconds()
        {
            using var s = new Session();
            s.Run("wait 10");
            Assert.DoesNotContain("AuthTokenHit", s.Server.Requests);
            s.Login();
            // No keep-alive call happens before login. The 95 seconds after login hold exactly two
            // 45-second calls, at 45 and 90.
            s.Run("wait 95");
            Assert.Equal(2, s.Server.Requests.Count(r => r == "AuthTokenHit"));
        }
    }
}
