/*
 * Moves between the lobby and the games it opens: favourites kept over a restart, logout, a lost
 * server, the one-digit and 220 games, and screens returning to their game. OpenLobby reaches the
 * lobby from the board through Settings and Escape. OpenGame then clicks a lobby button and checks
 * the scene it loads.
 */
using System.Linq;
using Player;
using Static;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LobbyTests
    {
        private static void OpenLobby(Session s)
        {
            // Escape on the settings screen goes on to the lobby rather than back to the board.
            s.Run("call GameController100D.ToolsBtnClick_Settings", "wait 0.1", "key Escape", "wait 0.2");
            Assert.Equal("sceneGameSelection", Runtime.ActiveScene);
        }

        private static void OpenGame(Session s, string button, string scene)
        {
            OpenLobby(s);
            s.Run("click " + button, "wait 0.3");
            Assert.Equal(scene, Runtime.ActiveScene);
        }

        [Fact]
        public void LobbyShowsActiveGamesKeepsFavouritesAndLogsOut()
        {
            using var s = new Session();
            s.Login("R002", "pass2");
            OpenLobby(s);
            // For R002, Game1 is shown and Game2 hidden, and clicking Game34's Fav adds a cloned
            // entry.
            Assert.True(s.Active("Game1"));
            Assert.False(s.Active("Game2"));
            s.Run("click Game34/Fav");
            Assert.True(s.Active("Game34(Clone)"));

            // Reloading the prefs and restarting shows that the favourite was saved, not just held
            // in memory.
            PlayerPrefs.Reload();
            Player.Program.Start();
            s.Run("wait 0.1");
            s.Login("R002", "pass2");
            OpenLobby(s);
            Assert.True(s.Active("Game34(Clone)"));
            s.Run("call gameSelection.BackToLoginScene", "wait 0.1");
            Assert.Equal("sceneLogin", Runtime.ActiveScene);

            // With the server gone the lobby says so and offers a reload.
            s.Login("R002", "pass2");
            s.Run("call GameController100D.ToolsBtnClick_Settings", "wait 0.1");
            // The server is stopped while settings is open, so the failure falls on the lobby's
            // load.
            s.Server.Stop();
            s.Run("key Escape", "wait 0.2");
            Assert.Equal("Network issue.", s.Text("_ErrorDialog/txtCaption"));
            Assert.Equal("Reload", s.Text("_ErrorDialog/btnOk/Text"));
            // Reload stays on the lobby, and with the server still down the dialog shows again.
            s.Run("click _ErrorDialog/btnOk", "wait 0.2");
            Assert.Equal("sceneGameSelection", Runtime.ActiveScene);
            Assert.True(s.Active("_ErrorDialog"));
        }

        [Fact]
        public void OneDigitGameSpinsAndABetOnEveryItemWinsOnce()
        {
            using var s = new Session(interval: 40);
            s.Login();
            OpenGame(s, "Game1", "sceneGame1D");
            // Ten items at 10 units cost 1000 points, so a unit is 10 points here. One item wins
            // and pays 100 × WinMultiple.
            s.Run(Enumerable.Range(0, 10).Select(i => $"type {i:D2}/txtCount 10").ToArray());
            s.Run("call GameController100D.ButtonClick_Bet", "wait 0.1");
            Assert.Equal("4000", s.Text("txtRetailerBalance"));
            s.Run("wait 50");
            Assert.Equal((4000 + 100 * GameServer.Server.WinMultiple).ToString(), s.Text("txtRetailerBalance"));
            // The result shown is also the newest history entry.
            Assert.Equal(s.Text("txtResult"), s.Text("OldResult0/ResultText"));
        }

        [Fact]
        public void Game220PlaysCombinationsAndFigures()
        {
            using var s = new Session(interval: 40);
            ZPlayerPrefs.SetString("PrinterAddress", "00:11:22:33:44:01");
            s.Login();
            OpenGame(s, "Game34", "sceneGame220");
            // In this game card 00 holds item 000.
            Assert.Equal("000", Commands.Find("00").GetComponent<Assets.scripts.Common.MultiPlayCards>().Item);
            s.Run(Enumerable.Range(220, 10).Select(i => $"type {i}/txtCount 1").ToArray());
            s.Run("call GameController100D.ButtonClick_Bet", "wait 0.1");
            Assert.StartsWith("Bet accepted.#", s.Text("_PopupMessageBox/txtMessage"));
            // Ten units on items 220–229 cost 100 points, and one of them wins, crediting 10 ×
            // WinMultiple.
            Assert.Equal("4900", s.Text("txtRetailerBalance"));
            Assert.Contains("0-1    1* 1", s.Printed);
            s.Run("wait 50");
            Assert.Equal((4900 + 10 * GameServer.Server.WinMultiple).ToString(), s.Text("txtRetailerBalance"));
            // The history text must equal what GetFigureFromPatti builds from its own first line.
            string result = s.Text("OldResult0/ResultText").Split(System.Environment.NewLine)[0];
            Assert.Equal(Static_Function.GetFigureFromPatti(result, false), s.Text("OldResult0/ResultText"));
        }

        [Fact]
        public void ScreensReturnToTheGameTheyCameFrom()
        {
            using var s = new Session();
            s.Login();
            OpenGame(s, "Game2", "sceneGame2D");
            // Each pair opens a screen from the two-digit game and leaves by its own key or
            // button, and the scene must come back to sceneGame2D, not the default board.
            foreach (var (open, back) in new[]
            {
                ("call GameController100D.ToolsBtnClick_Ticket", "key Escape"),
                ("call GameController100D.NavigateToResult", "key Escape"),
                ("call GameController100D.NavigateToReport", "key F1"),
                ("call GameController100D.ToolsBtnClick_Settings", "call GameSett.ButtonClick_BackToGame"),
                ("call GameController100D.ToolsBtnClick_Password", "call PasswordChangeScript.ButtonClickClose_BackToGame"),
            })
            {
                s.Run(open, "wait 0.1");
                Assert.NotEqual("sceneGame2D", Runtime.ActiveScene);
                s.Run(back, "wait 0.1");
                Assert.Equal("sceneGame2D", Runtime.ActiveScene);
            }
        }
    }
}
