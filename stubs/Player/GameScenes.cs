// Stand-in for the game scenes sceneGame100D, sceneGame1D, sceneGame2D and sceneGame220: all run on
// GameController100D, each with its own board of MultiPlayCards cells.
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common;
using Assets.scripts.Games;
using Assets.scripts.Timer;
using Assets.scripts.Wheel;
using QRCode;
using Static;
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// The 220 game's cells, which the code does not hold: chance 1 plays the 220 three-digit
        /// combinations (digits in rising order), chance 2 the ten figures.
        /// </summary>
        public static List<(string Item, int Chance)> Items220()
        {
            var items = new List<(string, int)>();
            for (int a = 0; a < 10; a++)
                for (int b = a; b < 10; b++)
                    for (int c = b; c < 10; c++)
                        items.Add(($"{a}{b}{c}", 1));
            for (int f = 0; f < 10; f++) items.Add((f.ToString(), 2));
            return items;
        }

        private static void Game100D() => GameBoard(GameType.G100D, 100);

        private static void Game1D() => GameBoard(GameType.Spin_to_Win, 10);

        private static void Game2D() => GameBoard(GameType.Andar_Bahar, 100);

        private static void Game220() => GameBoard(GameType.G220, 230);

        private static void GameBoard(GameType game, int cellCount)
        {
            var canvas = Go("Canvas");
            var controller = Add<GameController100D>("GameController100D", canvas);
            var popup = Popup("_PopupMessageBox", canvas);
            controller._PopupMessageBox = popup;
            controller._DrawClosedMsg = Popup("_DrawClosedMsg", canvas);
            controller._ErrorDialog = ErrorBox("_ErrorDialog", canvas, controller.OnSystemError_Handler);
            var win = Add<WinMsgBox>("_WinMsgBox", canvas, false);
            win.txtWinAmt = Label("txtWinAmt", win.gameObject);
            controller._WinMsgBox = win;

            // The timer bar.
            var health = Add<HealthBar>("_HealthBar", canvas);
            health.EventCompleteListener = controller;
            health.txtRetailerName = Label("txtRetailerName", health.gameObject);
            health.txtRetailerBalance = Label("txtRetailerBalance", health.gameObject);
            health.txtGameId = Label("txtGameId", health.gameObject);
            health.txtDrawTime = Label("txtDrawTime", health.gameObject);
            health.txtTimeLeft = Label("txtTimeLeft", health.gameObject);
            health.txtCurrentTime = Label("txtCurrentTime", health.gameObject);
            health.txtVersionInfo = Label("txtVersionInfo", health.gameObject);
            health.progressBar = Add<ProgressBar>("progressBar", health.gameObject);
            health.progressBar.mask = Add<Image>("mask", health.progressBar.gameObject);
            health.progressBar.timerText = Label("timerText", health.progressBar.gameObject);
            controller._HealthBar = health;

            // The board.
            var board = Go("Board", canvas);
            var items220 = Items220();
            controller._PlaceItemList = Enumerable.Range(0, cellCount).Select(i =>
            {
                var cell = Add<MultiPlayCards>(i.ToString("D2"), board);
                cell.gameObject.AddComponent<CardsKeyboardHandler>();
                cell.Index = i;
                cell.RowPosition = i / 10;
                cell.ColPosition = i % 10;
                cell.popupMsg = popup;
                if (game == GameType.G220)
                {
                    cell.Item = items220[i].Item;
                    cell.ChanceType = items220[i].Chance;
                }
                cell.txtCount = Input("txtCount", cell.gameObject, cell.QntyText_Changed);
                cell.Quantity_Changed.AddListener(controller.UpdateTotalText);
                return cell;
            }).ToList();
            Set(controller, "BoardBgColor", Add<Image>("BoardBgColor", canvas));
            Set(controller, "ColorArrayBgColor", Enumerable.Range(0, 10).Select(i => new Color(i / 10f, 0.2f, 0.4f)).ToArray());

            // The totals.
            for (int i = 1; i <= 10; i++) Set(controller, "txtTotal_" + i, Label("txtTotal_" + i, canvas));
            controller._TotalPlacedText = Label("_TotalPlacedText", canvas);
            controller._TotalPlacedQnty = Label("_TotalPlacedQnty", canvas);
            Set(controller, "BetButton", Button("BetButton", canvas, controller.ButtonClick_Bet, "Bet"));
            controller._txtTicketNo = Input("_txtTicketNo", canvas, controller.BarcodeInputValueChanged);

            // The last results.
            controller._OldResultList = Enumerable.Range(0, 3).Select(i =>
            {
                var card = Add<OldResultCard>("OldResult" + i, canvas);
                card.gameType = game;
                card.txtDrawTime = Label("txtDrawTime", card.gameObject);
                card.ResultText = Label("ResultText", card.gameObject);
                for (int r = 2; r <= 10; r++) Set(card, "ResultText" + r, Label("ResultText" + r, card.gameObject));
                return card;
            }).ToArray();

            // The result window of the 100-number game, or the wheel of the others.
            Set(controller, "ResultDrawTime", Label("ResultDrawTime", canvas));
            if (game == GameType.G100D)
            {
                var matrix = Add<MatrixResult>("MatrixResult", canvas);
                Set(matrix, "EventCompleteListener", controller);
                Set(matrix, "Result_Texts", Enumerable.Range(0, 100).Select(i => Label("R" + i.ToString("D2"), matrix.gameObject)).ToList());
                Set(controller, "MatrixResultWindow", matrix);
            }
            else
            {
                var wheel = Add<SpinWheel>("_ResultWheel", canvas);
                Set(wheel, "EventCompleteListener", controller);
                Set(wheel, "txtResult", Label("txtResult", wheel.gameObject));
                Set(wheel, "txtMultiply", Label("txtMultiply", wheel.gameObject));
                controller._ResultWheel = wheel;
            }

            ClaimPanel(controller, canvas);
            AdvancePanel(controller, canvas);
            if (game == GameType.G100D) SeriesAndRows(controller, canvas);
            Set(controller, "SelectedSeries", canvas.GetComponentsInChildren<SeriesSelector>(true).ToList());
            controller.checkFamily = Toggle("checkFamily", canvas, null, "Family");

            var keyboard = Add<GameKeyboardController>("GameKeyboardController", canvas);
            Set(keyboard, "controller", controller);
            var random = Input("txtRandom", canvas);
            Button("btnRandom", canvas, () => controller.ButtonClick_Random(random), "Random");
        }

        private static void ClaimPanel(GameController100D controller, GameObject canvas)
        {
            var claim = Add<ClaimWindow>("ClaimWindow", canvas, false);
            claim._BarcodeField = Input("_BarcodeField", claim.gameObject);
            claim._PopupMessageBox = Popup("ClaimPopup", claim.gameObject);
            claim.ClaimButton = Button("ClaimButton", claim.gameObject, claim.ClaimProcess, "Claim");
            claim.CancelButton = Button("CancelButton", claim.gameObject, claim.CancelProcess, "Cancel");
            Set(claim, "StartStopBtn", Button("StartStopBtn", claim.gameObject, claim.StarStopCaptureBarcode, "start capture"));
            Set(claim, "scanLineObj", Go("scanLine", claim.gameObject, false));
            Set(claim, "e_qrController", Add<QRCodeDecodeController>("QRCodeDecodeController", claim.gameObject));
            Button("CloseButton", claim.gameObject, () => claim.ToggleWindow(false), "Close");
            controller._claimWindow = claim;
        }

        private static void AdvancePanel(GameController100D controller, GameObject canvas)
        {
            var panel = Go("AdvancePanel", canvas, false);
            var advance = panel.AddComponent<AdvanceController>();
            var grid = Add<AdvanceDrawDataAdapter>("AdvanceGrid", panel);
            var prefab = Go("DrawRow", Go("Prefabs", panel, false));
            Add<Toggle>("Selected", prefab);
            Label("DrawTime", prefab);
            Add<Image>("background", prefab);
            grid.Parameters.Grid.CellPrefab = (RectTransform)prefab.transform;
            Set(advance, "drawGrid", grid);
            Set(advance, "_PopupMessageBox", controller._PopupMessageBox);
            advance.SelectionChanged.AddListener(controller.UpdateTotalText);
            Set(controller, "advanceController", advance);
        }

        /// <summary>
        /// The series toggles (C0..C9, R0..R9), the row and column inputs with their +/- buttons, and
        /// the All/Odd/Even group of the 100-number game.
        /// </summary>
        private static void SeriesAndRows(GameController100D controller, GameObject canvas)
        {
            var series = Go("Series", canvas);
            foreach (var type in new[] { SeriesSelector.SeriesToggleType.Column, SeriesSelector.SeriesToggleType.Row })
            {
                for (int i = 0; i < 10; i++)
                {
                    string name = (type == SeriesSelector.SeriesToggleType.Column ? "C" : "R") + i;
                    var selector = Add<SeriesSelector>(name, series);
                    selector.toggleType = type;
                    selector.SeriesIndex = i;
                    Button("Button", selector.gameObject, () => selector.ButtonClicked(true), name);
                    Set(selector, "toggleSelect", Toggle("Toggle", selector.gameObject, selector.Toggle_Changed));
                }
            }

            var rowCol = Go("RowCol", canvas);
            foreach (var prefix in new[] { "c", "r" })
            {
                for (int i = 0; i < 10; i++)
                {
                    string name = $"{prefix}_{i}_0";
                    var holder = Go(name, rowCol);
                    holder.AddComponent<CardsKeyboardHandler>().IsRowOrCol = true;
                    Input("Input", holder, controller.SelectRowCol_TextChanged);
                    Button("Plus", holder, () => controller.ButtonClickLeft_SelectRowCol(name));
                    Button("Minus", holder, () => controller.ButtonClickRight_SelectRowCol(name));
                }
            }

            var group = Add<ToggleGroup>("ToggleOddEven", canvas);
            foreach (var caption in new[] { "All", "Odd", "Even" })
            {
                Toggle(caption, group.gameObject, null, caption).group = group;
            }
            Set(controller, "ToggleOddEven", group);
        }
    }
}
