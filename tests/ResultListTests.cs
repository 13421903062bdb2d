/*
 * Calls SearchWinningCards directly on cards built from bare GameObjects, one per item and chance
 * type, named item_chance. For a triple-chance result of 479, only the full number and its last
 * two and last one digits win. On the roulette list only 17 matches. Runtime.Reset before and
 * after keeps these objects away from other tests.
 */
using System.Linq;
using Assets.scripts.Common;
using Static;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ResultListTests
    {
        private static PlayCards Card(string item, int chance)
        {
            var card = new GameObject(item + "_" + chance).AddComponent<PlayCards>();
            card.Item = item;
            card.ChanceType = chance;
            return card;
        }

        [Fact]
        public void WinningCardsOfATripleChanceAndARouletteBoard()
        {
            Runtime.Reset();
            var triple = new[] { Card("479", 1), Card("478", 1), Card("79", 2), Card("47", 2), Card("9", 3), Card("4", 3) }.ToList();
            var winners = Static_ResultList.SearchWinningCards(GameType.Triple_Chance, triple, "479");
            Assert.Equal(new[] { "479_1", "79_2", "9_3" }, winners.Select(c => c.name));

            var roulette = Static_ResultList.ResultList_ER.Select(n => Card(n, 1)).ToList();
            Assert.Equal(new[] { "17_1" }, Static_ResultList.SearchWinningCards(GameType.European_Roulette, roulette, "17").Select(c => c.name));
            Runtime.Reset();
        }
    }
}
