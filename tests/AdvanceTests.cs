/*
 * Drives the advance-draw panel through player commands and checks the tick count, stake total,
 * printout and panel state. The first test posts one board for three coming draws. The second caps
 * the ticks at twenty and shows that closing the panel resets the selection.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Static;
using Xunit;

namespace Tests
{
    public class AdvanceTests
    {
        [Fact]
        public void OneBoardPostedForThreeComingDraws()
        {
            using var s = new Session();
            ZPlayerPrefs.SetString("PrinterAddress", "00:11:22:33:44:01");
            s.Login();
            s.Run("call GameController100D.ButtonClick_Advance", "wait 0.1");
            Assert.True(s.Active("DrawRow20"));
            // One unit on item 05 costs 2 points, as the board tests' 12 for 6 units show, so
            // three ticked draws total 3 × 2 × 3 = 18.
            s.Run("type 05/txtCount 3", "click DrawRow0/Selected", "click DrawRow1/Selected", "click DrawRow2/Selected");
            Assert.Equal(3, Static_RuntimeVariable.AdvanceSelectedCount);
            Assert.Equal("18", s.Text("_TotalPlacedText"));

            s.Run("call GameController100D.ButtonClick_Bet", "wait 0.1");
            Assert.Equal("Bet accepted.# Count#3", s.Text("_PopupMessageBox/txtMessage"));
            // 5000 − 18 = 4982, and the printout holds one ticket per draw with consecutive game
            // IDs.
            Assert.Equal("4982", s.Text("txtRetailerBalance"));
            var gameIDs = Regex.Matches(s.Printed, "Game ID:   (\\d+)").Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(new[] { "4000000", "4000001", "4000002" }, gameIDs);
            Assert.Equal(3, Regex.Matches(s.Printed, "Draw Time:").Select(m => m.Value).Count());
            Assert.False(s.Active("AdvancePanel"));
        }

        [Fact]
        public void TwentyFirstTickIsUndoneAndReopeningResets()
        {
            using var s = new Session();
            s.Login();
            s.Run("type 05/txtCount 1", "call GameController100D.ButtonClick_Advance", "wait 0.1");
            // Twenty-one clicks: the last one is undone, so the count stops at 20 and row 20 reads
            // unticked.
            s.Run(Enumerable.Range(0, 21).Select(i => $"click DrawRow{i}/Selected").ToArray());
            Assert.Equal(20, Static_RuntimeVariable.AdvanceSelectedCount);
            Assert.Equal("[ ]", Player.Commands.Show().Split('\n').First(l => l.StartsWith("DrawRow20/Selected")).Split(": ")[1].Trim());
            Assert.Equal("40", s.Text("_TotalPlacedText"));

            // Calling Advance again closes the panel, and the total falls back to the single-draw
            // 1 × 2 = 2 points.
            s.Run("call GameController100D.ButtonClick_Advance");
            Assert.Equal(0, Static_RuntimeVariable.AdvanceSelectedCount);
            Assert.Equal("2", s.Text("_TotalPlacedText"));
            Assert.False(s.Active("AdvancePanel"));
        }
    }
}
