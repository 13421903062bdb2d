/*
 * Checks the board helpers and keyboard shortcuts by reading quantities off the scene's cards.
 * Filled gives a sorted "name=quantity" list of the cards above zero, so expected arrays are
 * written in ordinal order. Totals count each unit once per board it plays on, at 2 points a unit.
 */
using System.Linq;
using Assets.scripts.Common;
using Player;
using Static;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests
{
    public class HelperTests
    {
        /// <summary>
        /// Only cards present in the scene are listed, so quantities held for series that are not
        /// on screen don't show here.
        /// </summary>
        private static string[] Filled(Session s) =>
            Object.FindObjectsOfType<MultiPlayCards>().Where(c => c.Quantity > 0).Select(c => c.name + "=" + c.Quantity).OrderBy(x => x).ToArray();

        [Fact]
        public void DoubleIsStoredOnEveryTickedSeriesAndRepeatBringsBackTheQuantitiesEntered()
        {
            using var s = new Session();
            ZPlayerPrefs.SetString("PrinterAddress", "00:11:22:33:44:01");
            s.Login();
            // C4 and C7 are ticked too, so the doubled board plays three times: (6 + 4) × 3 = 30
            // units, 60 points.
            s.Run("type 05/txtCount 3", "click C4/Toggle", "click C7/Toggle", "type 17/txtCount 2", "call GameController100D.ButtonClick_Double");
            Assert.Equal("Multiplied.", s.Text("_PopupMessageBox/txtMessage"));
            Assert.Equal(new[] { "05=6", "17=4" }, Filled(s));
            Assert.Equal("30", s.Text("_TotalPlacedQnty"));
            Assert.Equal("60", s.Text("_TotalPlacedText"));

            s.Run("call GameController100D.ButtonClick_Bet", "wait 0.2");
            Assert.Equal("4940", s.Text("txtRetailerBalance"));
            // Lines such as 7005-6 and 4017* 4 show the doubled quantities printed for the ticked
            // series.
            Assert.Contains("7005-6", s.Printed);
            Assert.Contains("4017* 4", s.Printed);
            s.Run("call GameController100D.ButtonClick_Clear", "call GameController100D.ButtonClick_Repeat");
            Assert.Equal("Repeated.", s.Text("_PopupMessageBox/txtMessage"));
            Assert.Equal(new[] { "05=6", "17=4" }, Filled(s));
            // Repeat restores the doubled quantities, but the total is 20 = 10 units × 2 points,
            // so only the active board counts afterwards.
            Assert.Equal("20", s.Text("_TotalPlacedText"));
        }

        [Fact]
        public void EraseEmptiesTheActiveBoardAndClearEmptiesAll()
        {
            using var s = new Session();
            s.Login();
            // Erase removes both the typed count and the row-input quantities.
            s.Run("type 05/txtCount 3", "type r_2_0/Input 4", "call GameController100D.ButtonClick_Erase");
            Assert.Empty(Filled(s));
            // This round spreads entries over two boards and a column input, so Clear must empty
            // CardList and the input text, not just the visible cards.
            s.Run("type 05/txtCount 3", "click C1/Button", "type 06/txtCount 2", "type c_1_0/Input 1", "call GameController100D.ButtonClick_Clear");
            Assert.Equal("Cleared.", s.Text("_PopupMessageBox/txtMessage"));
            Assert.Empty(Static_RuntimeVariable.G100D.CardList);
            Assert.Equal("", s.Text("c_1_0/Input"));
            Assert.Equal("0", s.Text("_TotalPlacedText"));
        }

        [Fact]
        public void RandomAndOddEvenFillTheBoard()
        {
            using var s = new Session();
            s.Login();
            // With C4 ticked, 7 random items give 14 units because each plays on two boards.
            s.Run("click C4/Toggle", "type txtRandom 7", "click btnRandom");
            Assert.Equal(7, Filled(s).Length);
            Assert.Equal("14", s.Text("_TotalPlacedQnty"));
            s.Run("call GameController100D.ButtonClick_Clear", "click C4/Toggle", "call GameController100D.ButtonClick_EvenOdd_Left o_0");
            // Odd items 01–99 at one unit each: 50 items, 100 units over the two boards.
            Assert.Equal(Enumerable.Range(0, 50).Select(i => (2 * i + 1).ToString("D2") + "=1").ToArray(), Filled(s));
            Assert.Equal("100", s.Text("_TotalPlacedQnty"));
            // This pair of calls leaves exactly items 00–49 at one unit.
            s.Run("call GameController100D.ButtonClick_EvenOdd_Left l_0", "call GameController100D.ButtonClick_EvenOdd_Right o_0");
            Assert.Equal(Enumerable.Range(0, 50).Select(i => i.ToString("D2") + "=1").ToArray(), Filled(s));
        }

        [Fact]
        public void RowInputSetsTheRowAndOddLimitsIt()
        {
            using var s = new Session();
            s.Login();
            s.Run("type r_3_0/Input 5");
            // Row 3's input sets all ten items 30–39 to 5.
            Assert.Equal(Enumerable.Range(30, 10).Select(i => i + "=5").ToArray(), Filled(s));
            s.Run("click Odd", "type c_0_0/Input 2");
            Assert.Equal(10, Filled(s).Count(x => x.EndsWith("=2")));
            s.Run("call GameController100D.ButtonClick_Clear", "click Odd", "type r_4_0/Input 2");
            // After Clear, Odd limits row 4's input to its five odd items.
            Assert.Equal(new[] { "41=2", "43=2", "45=2", "47=2", "49=2" }, Filled(s));
        }

        [Fact]
        public void FamilyCopiesTheQuantityToTheFamily()
        {
            using var s = new Session();
            s.Login();
            s.Run("click checkFamily", "type 05/txtCount 4");
            // The family of 05 is 00, 05, 50 and 55, and each takes the typed 4.
            Assert.Equal(new[] { "00=4", "05=4", "50=4", "55=4" }, Filled(s));
        }

        [Fact]
        public void SeriesSwitchKeepsEachBoardAndTicksPlayTogether()
        {
            using var s = new Session();
            s.Login();
            s.Run("click C1/Button", "click R2/Button", "type 05/txtCount 3");
            // C1 with R2 selects the 1200–1299 series, so card 05 holds item 1205.
            Assert.Equal("1205", Commands.Find("05").GetComponent<MultiPlayCards>().Item);
            Assert.Equal("1200-1299", s.Text("R2/Button/Text"));
            s.Run("click R3/Button");
            // Each series keeps its own board: R3 shows empty, and returning to R2 brings back
            // 05=3.
            Assert.Empty(Filled(s));
            s.Run("click R2/Button");
            Assert.Equal(new[] { "05=3" }, Filled(s));

            s.Run("click C4/Toggle");
            // Ticking C4 adds chance 40 beside 0 and 12, so the 3 units count three times: 9.
            Assert.Equal(new[] { 0, 12, 40 }, Static_RuntimeVariable.G100D.CardList.Select(c => c.ChanceID).OrderBy(x => x));
            Assert.Equal("9", s.Text("_TotalPlacedQnty"));
            s.Run("click C4/Toggle");
            Assert.Equal(new[] { 0, 12 }, Static_RuntimeVariable.G100D.CardList.Select(c => c.ChanceID).OrderBy(x => x));
            s.Run("click C4/Toggle", "call GameController100D.ButtonClick_Bet", "wait 0.1");
            // After unticking and ticking again, the bet covers three entries of 3 units at 2
            // points: 5000 − 18.
            Assert.Equal((5000 - 3 * 6).ToString(), s.Text("txtRetailerBalance"));
        }

        [Fact]
        public void KeyboardMovesFocusAndRunsShortcuts()
        {
            using var s = new Session();
            ZPlayerPrefs.SetString("PrinterAddress", "00:11:22:33:44:01");
            s.Login();
            // Right then Down lands the focus on cell 11.
            s.Run("key RightArrow", "key DownArrow");
            Assert.Equal("11", EventSystem.current.currentSelectedGameObject.transform.parent.name);
            // Digit keys type into the focused cell: 42 units, 84 points. Delete then empties it.
            s.Run("key Alpha4", "key Alpha2");
            Assert.Equal(new[] { "11=42" }, Filled(s));
            Assert.Equal("84", s.Text("_TotalPlacedText"));
            s.Run("key Delete");
            Assert.Empty(Filled(s));
            // F12 bets, F11 clears, F6 reprints a duplicate and F4 opens the game history scene.
            s.Run("type 05/txtCount 2", "key F12", "wait 0.1");
            Assert.Equal("Bet accepted.#100001", s.Text("_PopupMessageBox/txtMessage"));
            s.Run("type 05/txtCount 2", "key F11");
            Assert.Equal("Cleared.", s.Text("_PopupMessageBox/txtMessage"));
            s.Run("key F6", "wait 0.2");
            Assert.Contains("**Duplicate**", s.Printed);
            s.Run("key F4", "wait 0.1");
            Assert.Equal("sceneGameHistory", Runtime.ActiveScene);
        }
    }
}
