/*
 * Checks the sale report and the result history after real draws, comparing dates with today's
 * date in the format the screens use.
 */
using System;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ReportTests
    {
        /// <summary>
        /// Computed once, when the class is loaded.
        /// </summary>
        private static readonly string Today = DateTime.Now.ToString("dd-MM-yyyy");

        [Fact]
        public void SaleReportShowsPresetsRangesAndPrints()
        {
            using var s = new Session(interval: 40);
            ZPlayerPrefs.SetString("PrinterAddress", "00:11:22:33:44:01");
            s.Login();
            // A 200-point whole-series bet and a full draw give the report a sale of 200 and a
            // claim of 180.00.
            s.Run("type txtRandom 100", "click btnRandom", "call GameController100D.ButtonClick_Bet", "wait 75");
            s.Run("call GameController100D.NavigateToReport", "wait 0.3");
            Assert.Equal("sceneReport", Runtime.ActiveScene);
            Assert.Equal(Today, s.Text("ReportRow0/SaleDate"));
            Assert.Equal("200", s.Text("ReportRow0/SalePoint"));
            Assert.Equal("180.00", s.Text("TextTotalClaim"));
            Assert.Equal(Today + " -" + Environment.NewLine + Today, s.Text("TextDateRange"));

            // Preset 1 shows no sale, and a custom range from two days ago to today shows a third
            // row and the 200.00 total.
            s.Run("call RetailerReport.ShowReport 1", "wait 0.1");
            Assert.Equal("0.00", s.Text("TextTotalSale"));
            s.Run($"type DateFrom/txtDate {DateTime.Now.AddDays(-2):yyyy-MM-dd}", $"type DateTo/txtDate {DateTime.Now:yyyy-MM-dd}", "call RetailerReport.ShowReport 6", "wait 0.1");
            Assert.True(s.Active("ReportRow2"));
            Assert.Equal("200.00", s.Text("TextTotalSale"));

            s.Run("call RetailerReport.PrintReport");
            Assert.Contains("RETAILER SALE REPORT", s.Printed);
            Assert.Contains("Total Sale Point:   200", s.Printed);
            // Escape from the report returns to the board.
            s.Run("key Escape", "wait 0.1");
            Assert.Equal("sceneGame100D", Runtime.ActiveScene);
        }

        [Fact]
        public void ResultHistoryListsTodaysDrawsNewestFirst()
        {
            using var s = new Session(interval: 40);
            s.Login();
            // 195 seconds at a 40-second interval covers several draws, so at least two rows exist
            // to compare their order.
            s.Run("wait 195", "call GameController100D.NavigateToResult", "wait 0.3");
            Assert.Equal("sceneResult", Runtime.ActiveScene);
            var first = DateTime.Parse(s.Text("ResultRow100D0/DrawTime"));
            var second = DateTime.Parse(s.Text("ResultRow100D1/DrawTime"));
            Assert.True(first >= second);
            Assert.Matches("^99[0-9]{2}$", s.Text("ResultRow100D0/R_99"));

            // Loading yesterday shows no rows. The ticket screen's second tab lists results again,
            // and its first tab shows no sale for this session.
            s.Run($"type _SelectedDate/txtDate {DateTime.Now.AddDays(-1):yyyy-MM-dd}", "click btnLoad", "wait 0.1");
            Assert.False(s.Active("ResultRow100D0"));
            s.Run("click btnBack", "wait 0.1", "call GameController100D.ToolsBtnClick_Ticket", "wait 0.1", "click TabButton2", "wait 0.2");
            Assert.Matches("^99[0-9]{2}$", s.Text("ResultRow100D1/R_99"));
            s.Run("click TabButton1", "wait 0.1");
            Assert.Equal("0.00", s.Text("TextTotalSale"));
        }
    }
}
