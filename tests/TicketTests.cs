/*
 * Checks the ticket history list, ticket actions and the point log by placing bets through
 * Session.Run and reading rows by generated names such as TicketRow, ItemRow and LogRow followed
 * by an index. Ticket IDs count up from 100001 in each session, and the lists put the newest entry
 * first. The assertions show each count costing two points: 3 on 05 reads 6, and 2 on 17 reads 4.
 */
using Static;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class TicketTests
    {
        [Fact]
        public void TicketListShowsTodaysTicketsWithTheirLines()
        {
            using var s = new Session();
            s.Login();
            s.Run("type 05/txtCount 3", "call GameController100D.ButtonClick_Bet", "wait 0.1", "type 17/txtCount 2", "call GameController100D.ButtonClick_Bet", "wait 0.1");
            // F4 opens the history scene from the game.
            s.Run("key F4", "wait 0.3");
            Assert.Equal("sceneGameHistory", Runtime.ActiveScene);
            // Row 0 is the newer ticket, 100002, with 2 on 17 shown as 4 points.
            Assert.Equal("100002", s.Text("TicketRow0/TicketID"));
            Assert.Equal("4", s.Text("TicketRow0/SalePoint"));
            Assert.Equal("100001", s.Text("TicketRow1/TicketID"));

            s.Run("click TicketRow1/DetailsButton", "wait 0.1");
            // The details of ticket 100001 list item 0005, with the 3 typed counts shown as 6.
            Assert.Equal("0005", s.Text("ItemRow0/Item"));
            Assert.Equal("6", s.Text("ItemRow0/Count"));
            // Escape leaves the history and returns to the game scene.
            s.Run("key Escape", "wait 0.1");
            Assert.Equal("sceneGame100D", Runtime.ActiveScene);
        }

        [Fact]
        public void ClaimCancelReprintAndClaimAllFromTheList()
        {
            using var s = new Session(interval: 40);
            // Setting the printer address before login lets the reprint later in this test print
            // without visiting settings.
            ZPlayerPrefs.SetString("PrinterAddress", "00:11:22:33:44:01");
            s.Login("R002", "pass2");
            s.Run("type txtRandom 100", "click btnRandom", "call GameController100D.ButtonClick_Bet", "wait 0.1");
            // The 75 second wait comes between the second random bet and the single count on 05
            // that becomes ticket 100003.
            s.Run("type txtRandom 100", "click btnRandom", "call GameController100D.ButtonClick_Bet", "wait 75");
            s.Run("type 05/txtCount 1", "call GameController100D.ButtonClick_Bet", "wait 0.1");
            s.Run("call GameController100D.ToolsBtnClick_Ticket", "wait 0.3");
            Assert.Equal("100003", s.Text("TicketRow0/TicketID"));

            // Row 2 is the oldest ticket, 100001, and claiming it leaves a balance of 2778.
            s.Run("click TicketRow2/ClaimButton", "wait 0.1");
            Assert.Equal("2778", Static_RuntimeVariable.Retailer_Data.Balance.ToString("0"));
            // Cancelling 100003, one count on 05 worth 2 points, raises 2778 to 2780.
            s.Run("click TicketRow0/CancelButton", "wait 0.1");
            Assert.Equal("Successfuly cancelled.", s.Text("_PopupMessageBox/txtMessage"));
            Assert.Equal("2780", Static_RuntimeVariable.Retailer_Data.Balance.ToString("0"));
            s.Run("click TicketRow1/PrintButton", "wait 0.2");
            // A reprint of 100002 is marked as not for sale and as a duplicate before the cut
            // line.
            Assert.Matches(@"Ticket ID#100002\s+\*\*Ticket not for sale\*\*\s+\*\*Duplicate\*\*\s+-+ cut -+\s*$", s.Printed);

            // Tab 0 is expected to narrow the list to 100002 alone, and btnLoadAll brings back at
            // least a third row.
            s.Run("click TabButton0", "wait 0.1");
            Assert.Equal("100002", s.Text("TicketRow0/TicketID"));
            Assert.False(s.Active("TicketRow1"));
            s.Run("click btnLoadAll", "wait 0.1");
            Assert.True(s.Active("TicketRow2"));

            s.Run("call TicketDetails.ButtonClick_AllClaimTicket", "wait 0.1");
            // Claim all finds one ticket worth 180 points, so 2780 plus 180 gives 2960.
            Assert.Equal("Claimed 1 ticket(s), 180 points.", s.Text("_PopupMessageBox/txtMessage"));
            Assert.Equal("2960", Static_RuntimeVariable.Retailer_Data.Balance.ToString("0"));
        }

        [Fact]
        public void PointLogListsTodaysMovementsNewestFirst()
        {
            using var s = new Session();
            s.Login("R002", "pass2");
            s.Run("type 05/txtCount 3", "call GameController100D.ButtonClick_Bet", "wait 0.1");
            // Cancelling by ticket number from the game screen refunds the 6 points of ticket
            // 100001.
            s.Run("type _txtTicketNo 100001", "call GameController100D.ToolsBtnClick_Cancel", "wait 0.1");
            s.Run("call GameController100D.ToolsBtnClick_Log", "wait 0.1", "click TabButton3", "wait 0.1");
            // Tab 3 lists the cancel first as the newest movement, in the green row colour, with
            // the bet below it in red.
            Assert.Equal("Cancel", s.Text("LogRow0/TicketAdjType"));
            Assert.Equal("6", s.Text("LogRow0/AddPoint"));
            Assert.Equal(new Color32(30, 157, 68, 255), (Color)Player.Commands.Find("LogRow0/BackgroundImage").GetComponent<Image>().color);
            Assert.Equal("Bet", s.Text("LogRow1/TicketAdjType"));
            Assert.Equal("6", s.Text("LogRow1/MinusPoint"));
            Assert.Equal(new Color32(197, 35, 39, 255), (Color)Player.Commands.Find("LogRow1/BackgroundImage").GetComponent<Image>().color);

            // Loading sceneLogData directly is expected to show the same newest-first log.
            SceneManager.LoadScene("sceneLogData");
            s.Run("wait 0.3");
            Assert.Equal("Cancel", s.Text("LogRow0/TicketAdjType"));
        }
    }
}
