// Stand-in for the list screens: the ticket screen (sceneTicketDetailsNew, sceneGameHistory), the point
// log (sceneLogData), the sale report (sceneReport) and the result history (sceneResult). Grid cells are
// cloned from prefabs whose children are named as the views holders look them up.
using System.Linq;
using Assets.scripts.Pages;
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>A cell prefab, kept inactive under "Prefabs", with a Text child for each name.</summary>
        private static RectTransform Prefab(string name, GameObject parent, string[] texts, string[] buttons = null)
        {
            var holder = parent.transform.Find("Prefabs")?.gameObject ?? Go("Prefabs", parent, false);
            var prefab = Go(name, holder);
            foreach (var text in texts) Label(text, prefab);
            foreach (var button in buttons ?? new string[0]) Button(button, prefab);
            Add<Image>("BackgroundImage", prefab);
            return (RectTransform)prefab.transform;
        }

        private static DateSelector DatePicker(string name, GameObject parent)
        {
            var picker = Add<DateSelector>(name, parent);
            Set(picker, "txtDate", Input("txtDate", picker.gameObject, picker.DateText_Changed));
            Button("PreviousDay", picker.gameObject, picker.ButtonClick_PreviousDay, "<");
            Button("NextDay", picker.gameObject, picker.ButtonClick_NextDay, ">");
            return picker;
        }

        private static RetailerReport ReportWindow(GameObject parent, popupScript popup, ErrorMessageBox errorBox)
        {
            var report = Add<RetailerReport>("ReportWindow", parent);
            report.grid = Add<ReportGridAdapter>("ReportGrid", report.gameObject);
            report.grid.Parameters.Grid.CellPrefab = Prefab("ReportRow", report.gameObject, new[] { "SaleDate", "SalePoint", "ClaimPoint", "Commi", "BONUS", "NTP" });
            report.TextTotalSale = Label("TextTotalSale", report.gameObject);
            report.TextTotalClaim = Label("TextTotalClaim", report.gameObject);
            report.TextTotalCommi = Label("TextTotalCommi", report.gameObject);
            report.TextTotalBonus = Label("TextTotalBonus", report.gameObject);
            report.TextTotalNTP = Label("TextTotalNTP", report.gameObject);
            report.TextDateRange = Label("TextDateRange", report.gameObject);
            report.DateFrom = DatePicker("DateFrom", report.gameObject);
            report.DateTo = DatePicker("DateTo", report.gameObject);
            report._ErrorDialog = errorBox;
            Set(report, "_PopupMessageBox", popup);
            Button("btnPrint", report.gameObject, report.PrintReport, "Print");
            return report;
        }

        private static ResultHistory ResultWindow(GameObject parent, ErrorMessageBox errorBox)
        {
            var results = Add<ResultHistory>("ResultWindow", parent);
            var grid = Add<ResultHistGridAdapter>("ResultGrid", results.gameObject);
            Set(results, "grid", grid);
            Set(results, "RowPrefab100D", Prefab("ResultRow100D", results.gameObject,
                new[] { "DrawTime" }.Concat(Enumerable.Range(0, 100).Select(i => "R_" + i.ToString("D2"))).ToArray()));
            Set(results, "RowPrefabNormal", Prefab("ResultRow", results.gameObject, new[] { "DrawTime", "R_00" }));
            results._SelectedDate = DatePicker("_SelectedDate", results.gameObject);
            results._ErrorDialog = errorBox;
            Button("btnLoad", results.gameObject, results.LoadResult, "Load");
            return results;
        }

        private static PointLogGridAdapter PointLogGrid(GameObject parent)
        {
            var grid = Add<PointLogGridAdapter>("PointLogGrid", parent);
            grid.Parameters.Grid.CellPrefab = Prefab("LogRow", parent,
                new[] { "TicketID", "GameName", "PrevBal", "AddPoint", "MinusPoint", "NewBal", "DnT", "TicketAdjType" });
            return grid;
        }

        private static void TicketScreen()
        {
            var canvas = Go("Canvas");
            var page = Add<TicketDetails>("TicketDetails", canvas);
            var popup = Popup("_PopupMessageBox", canvas);
            var errorBox = ErrorBox("_ErrorDialog", canvas, page.OnSystemError_Handler);
            Set(page, "_PopupMessageBox", popup);
            Set(page, "_ErrorDialog", errorBox);

            var tabs = Enumerable.Range(0, 4).Select(i => Go("Tab" + i, canvas, false)).ToList();
            var ticketGrid = Add<TicketGridAdapter>("TicketGrid", tabs[0]);
            Set(ticketGrid, "ticketPage", page);
            ticketGrid.Parameters.Grid.CellPrefab = Prefab("TicketRow", tabs[0],
                new[] { "TicketID", "GameName", "GameID", "DrawTime", "TicketTime", "SalePoint", "WinPoint", "ClaimPoint", "Result" },
                new[] { "PrintButton", "DetailsButton", "ClaimButton", "CancelButton" });
            Set(page, "_TicketGrid", ticketGrid);
            Button("btnLoadAll", tabs[0], page.ButtonClick_LoadAllTicket, "All tickets");
            Button("btnClaimAll", tabs[0], page.ButtonClick_AllClaimTicket, "Claim all");
            Set(page, "_ReportWindow", ReportWindow(tabs[1], popup, errorBox));
            Set(page, "_ResultWindow", ResultWindow(tabs[2], errorBox));
            Set(page, "grid", PointLogGrid(tabs[3]));

            var details = Add<TicketItemDetails>("DetailsWindow", canvas, false);
            var itemGrid = Add<TicketItemGridAdapter>("ItemGrid", details.gameObject);
            itemGrid.Parameters.Grid.CellPrefab = Prefab("ItemRow", details.gameObject, new[] { "Item", "Count", "ChanceType" });
            Set(details, "grid", itemGrid);
            details._ErrorDialog = errorBox;
            Button("btnCloseDetails", details.gameObject, details.CloseWindow, "Close");
            Set(page, "_DetailsWindow", details);

            var tabControl = Add<TabController>("TabController", canvas);
            Set(tabControl, "TabPages", tabs);
            tabControl.TabChanged.AddListener(page.TabLoad);
            for (int i = 0; i < 4; i++)
            {
                int index = i;
                Button("TabButton" + i, canvas, () => tabControl.ButtonMouseClick(index), new[] { "Tickets", "Report", "Results", "Point log" }[i]);
            }
            Set(page, "_tabController", tabControl);
            Button("btnBack", canvas, page.ButtonClick_BackToGame, "Back");
        }

        private static void LogScreen()
        {
            var canvas = Go("Canvas");
            var log = Add<PointLog>("PointLog", canvas);
            Set(log, "grid", PointLogGrid(canvas));
            log._PopupMessageBox = Popup("_PopupMessageBox", canvas);
            log._ErrorDialog = ErrorBox("_ErrorDialog", canvas, log.OnSystemError_Handler);
            Button("btnClose", canvas, log.CloseScene, "Close");
        }

        private static void ReportScreen()
        {
            var canvas = Go("Canvas");
            var scene = Add<ReportScene>("ReportScene", canvas);
            var popup = Popup("_PopupMessageBox", canvas);
            var errorBox = ErrorBox("_ErrorDialog", canvas, scene.OnSystemError_Handler);
            Set(scene, "_PopupMessageBox", popup);
            Set(scene, "_ErrorDialog", errorBox);
            Set(scene, "_ReportWindow", ReportWindow(canvas, popup, errorBox));
            Button("btnBack", canvas, scene.ButtonClick_BackToGame, "Back");
        }

        private static void ResultScreen()
        {
            var canvas = Go("Canvas");
            var scene = Add<ResultScene>("ResultScene", canvas);
            var errorBox = ErrorBox("_ErrorDialog", canvas, scene.OnSystemError_Handler);
            Set(scene, "_PopupMessageBox", Popup("_PopupMessageBox", canvas));
            Set(scene, "_ErrorDialog", errorBox);
            Set(scene, "_ResultWindow", ResultWindow(canvas, errorBox));
            Button("btnBack", canvas, scene.ButtonClick_BackToGame, "Back");
        }
    }
}
