/*
 * Plays the default two-digit board against the local server: the timed draw cycle, a bet's totals
 * and printout, refusals before posting, a payout and logout. Each test opens a Session and logs
 * in. It then mixes scripted commands with waits in seconds and reads labels back by object name.
 */
using System;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Static;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BoardTests
    {
        private static readonly string NL = Environment.NewLine;

        [Fact]
        public void DrawCycleClosesShowsTheResultAndLoadsTheNextDraw()
        {
            // With a 40-second draw, one second after login the countdown reads 00:3x, and after
            // 29 more seconds input is locked and a typed count is dropped.
            using var s = new Session(interval: 40);
            s.Login();
            Assert.Equal("4000000", s.Text("txtGameId"));
            Assert.Equal("R001", s.Text("txtRetailerName"));
            Assert.Equal("5000", s.Text("txtRetailerBalance"));
            Assert.Equal("Place your bets please.", s.Text("_PopupMessageBox/txtMessage"));
            s.Run("wait 1");
            Assert.Matches("^00:3[0-9]$", s.Text("txtTimeLeft"));

            s.Run("wait 29", "type 05/txtCount 4");
            Assert.True(Static_RuntimeVariable.LockUserInput);
            Assert.Equal("", s.Text("05/txtCount"));

            // About ten seconds later the result matrix shows, and after 25 more the result has
            // been fetched and the R00 and R99 cells hold four-digit numbers starting with their
            // row. After another 10 the next game ID is loaded and the old result has moved to
            // history.
            s.Run("wait 10");
            Assert.True(s.Active("MatrixResult"));
            s.Run("wait 25");
            Assert.Contains("GetResult", s.Server.Requests);
            Assert.Matches("^00[0-9]{2}$", s.Text("R00"));
            Assert.Matches("^99[0-9]{2}$", s.Text("R99"));

            s.Run("wait 10");
            Assert.Equal("4000001", s.Text("txtGameId"));
            Assert.False(Static_RuntimeVariable.LockUserInput);
            Assert.Equal(s.Text("ResultText"), s.Text("OldResult0/ResultText"));
        }

        [Fact]
        public void BetShowsTotalsPostsAndPrintsTheTicket()
        {
            using var s = new Session();
            ZPlayerPrefs.SetString("PrinterAddress", "00:11:22:33:44:01");
            s.Login();
            // 3 + 2 + 1 = 6 units at 2 points each gives 12, and txtTotal_1 shows the quantity and
            // the points on two lines.
            s.Run("type 05/txtCount 3", "type 17/txtCount 2", "type 28/txtCount 1");
            Assert.Equal("6" + NL + "12", s.Text("txtTotal_1"));
            Assert.Equal("6", s.Text("_TotalPlacedQnty"));
            Assert.Equal("12", s.Text("_TotalPlacedText"));

            s.Run("call GameController100D.ButtonClick_Bet", "wait 0.1");
            Assert.Equal("Bet accepted.#100001", s.Text("_PopupMessageBox/txtMessage"));
            // 5000 − 12 = 4988, and ticket number 100001 appears in both the popup and the
            // printout.
            Assert.Equal("4988", s.Text("txtRetailerBalance"));
            Assert.Contains("Terminal Code:   R001", s.Printed);
            Assert.Contains("Game ID:   4000000", s.Printed);
            Assert.Contains("0005-3    0017* 2", s.Printed);
            Assert.Contains("Ticket ID#100001", s.Printed);
        }

        [Fact]
        public void BetRefusals()
        {
            using var s = new Session(interval: 10);
            s.Login();
            // 3 × 999 = 2997 units cost 5994 points, more than the 5000 balance, so the bet is
            // refused.
            s.Run("type 05/txtCount 999", "type 06/txtCount 999", "type 07/txtCount 999", "call GameController100D.ButtonClick_Bet");
            Assert.Equal("Retailer limit point low.", s.Text("_PopupMessageBox/txtMessage"));
            s.Run("call GameController100D.ButtonClick_Clear", "call GameController100D.ButtonClick_Bet");
            Assert.Equal("Place your bets please.", s.Text("_PopupMessageBox/txtMessage"));
            // With a 10-second draw the 5-second wait carries the bet past the betting window, and
            // the last check shows none of these refusals reached the server.
            s.Run("type 05/txtCount 1", "wait 5", "call GameController100D.ButtonClick_Bet");
            Assert.Equal("Time over. Wait for next draw.", s.Text("_PopupMessageBox/txtMessage"));
            Assert.DoesNotContain("TicketPost", s.Server.Requests);
        }

        [Fact]
        public void BetOnAWholeSeriesWinsOnce()
        {
            using var s = new Session(interval: 40);
            s.Login();
            // Random 100 fills all 100 items with one unit each: 200 points, leaving 4800. After
            // the draw exactly one item wins and credits its 2-point stake times WinMultiple.
            s.Run("type txtRandom 100", "click btnRandom", "call GameController100D.ButtonClick_Bet", "wait 0.1");
            Assert.Equal("4800", s.Text("txtRetailerBalance"));
            s.Run("wait 75");
            Assert.Equal((4800 + 2 * GameServer.Server.WinMultiple).ToString(), s.Text("txtRetailerBalance"));
        }

        [Fact]
        public void LogOutReturnsToLoginAndDropsTheToken()
        {
            using var s = new Session();
            s.Login();
            // The token is kept before logout so it can be checked against the server afterwards.
            string token = Static_RuntimeVariable.Common_Request.AuthToken;
            s.Run("call GameController100D.BackToLoginScene", "wait 0.1");
            Assert.Equal("sceneLogin", Runtime.ActiveScene);

            using var http = new HttpClient();
            // The check goes straight to the server over HTTP at the URL Session exported, and
            // Common_Active false means logout ended the token there.
            var request = new HttpRequestMessage(HttpMethod.Get, Environment.GetEnvironmentVariable("GAME_SERVICE_URL") + "api/Client/AuthTokenHit")
            {
                Content = new StringContent(new JObject { ["AuthToken"] = token }.ToString(), Encoding.UTF8, "application/json")
            };
            var answer = JObject.Parse(http.Send(request).Content.ReadAsStringAsync().Result);
            Assert.False((bool)answer["Common_Active"]);
        }
    }
}
