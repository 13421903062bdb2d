using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common;

namespace Static
{
    /// <summary>
    /// The results each game can draw, in the order their users index them: the roulette lists in
    /// wheel order, the card lists in the order of the result sprites.
    /// </summary>
    public static class Static_ResultList
    {
        // The code does not hold the card, lucky-card and jackpot lists: they are the plainest
        // decks, a card code being rank then suit (S, H, D, C), and the sprite arrays follow them.
        private static readonly string[] Suits = { "S", "H", "D", "C" };

        private static List<string> Cards(params string[] ranks) => ranks.SelectMany(r => Suits.Select(s => r + s)).ToList();

        private static List<string> Numbers(int from, int to) => Enumerable.Range(from, to - from + 1).Select(x => x.ToString()).ToList();

        public static List<string> ResultList_AR = new List<string> { "0", "28", "9", "26", "30", "11", "7", "20", "32", "17", "5", "22", "34", "15", "3", "24", "36", "13", "1", "00", "27", "10", "25", "29", "12", "8", "19", "31", "18", "6", "21", "33", "16", "4", "23", "35", "14", "2" };

        public static List<string> ResultList_ER = new List<string> { "0", "32", "15", "19", "4", "21", "2", "25", "17", "34", "6", "27", "13", "36", "11", "30", "8", "23", "10", "5", "24", "16", "33", "1", "20", "14", "31", "9", "22", "18", "29", "7", "28", "12", "35", "3", "26" };

        // The code does not hold the mini wheel's order; the numbers stand in their plain order.
        public static List<string> ResultList_MR = Numbers(0, 12);

        public static List<string> ResultList_SC = Numbers(0, 9);

        public static List<string> ResultList_LC10 = Numbers(1, 10);

        public static List<string> ResultList_LC12 = Numbers(1, 12);

        public static List<string> ResultList_LCHR = Numbers(1, 12);

        public static List<string> ResultList_12 = Cards("J", "Q", "K");

        public static List<string> ResultList_12Twist = Cards("J", "Q", "K");

        public static List<string> ResultList_16 = Cards("J", "Q", "K", "A");

        public static List<string> ResultList_24 = Cards("9", "10", "J", "Q", "K", "A");

        public static List<string> ResultList_52 = Cards("A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K");

        public static List<string> ResultList_LCARD_Only = ResultList_52;

        // A lucky-card result is the card followed by its two-character side, "_A" or "_B".
        public static List<string> ResultList_LCARD = ResultList_52.SelectMany(c => new[] { c + "_A", c + "_B" }).ToList();

        public static string[] XMultiplyText(bool tenXShow)
        {
            var texts = new List<string> { "2X", "3X", "4X", "5X" };
            if (tenXShow)
                texts.Add("10X");
            return texts.ToArray();
        }

        /// <summary>
        /// The cards the result wins. In the triple-chance games chance 1 plays the whole result,
        /// chance 2 its last two digits and chance 3 its last digit; elsewhere a card wins on the
        /// whole result.
        /// </summary>
        public static List<PlayCards> SearchWinningCards(GameType game, List<PlayCards> cards, string result)
        {
            if (string.IsNullOrEmpty(result))
                return new List<PlayCards>();

            if (game == GameType.Triple_Chance || game == GameType.TripleTwist)
            {
                return cards.Where(x => (x.ChanceType == 1 && x.Item == result)
                    || (x.ChanceType == 2 && result.Length >= 2 && x.Item == result.Substring(result.Length - 2))
                    || (x.ChanceType == 3 && x.Item == result.Substring(result.Length - 1))).ToList();
            }
            return cards.Where(x => x.Item == result).ToList();
        }
    }
}
