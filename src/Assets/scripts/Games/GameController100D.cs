using Assets.scripts.Common;
using Assets.scripts.Print;
using Assets.scripts.Timer;
using Assets.scripts.Utility;
using Assets.scripts.Wheel;
using Models;
using Newtonsoft.Json;
using Static;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.scripts.Games
{
    /// <summary>
    /// Game Controller for G100D game
    /// </summary>
    public class GameController100D : GameEventHandler
    {
        #region "Define Variables"

        #region "Class Object Variables"

        /// <summary>
        /// List of the input box, where stores 100 text box.
        /// </summary>
        [SerializeField]
        public List<MultiPlayCards> _PlaceItemList;

        /// <summary>
        /// Reference - for accessing the time and show progress bar on the screen
        /// </summary>
        [SerializeField]
        public HealthBar _HealthBar;

        /// <summary>
        /// Reference - for accessing Old result list panel
        /// </summary>
        [SerializeField]
        public OldResultCard[] _OldResultList;

        /// <summary>
        /// Reference - popup message box for showing errors which can be handled before sending service call.
        /// </summary>
        [SerializeField]
        public popupScript _PopupMessageBox;

        /// <summary>
        /// Reference - popup message box for showing Draw is closed message.
        /// </summary>
        [SerializeField]
        public popupScript _DrawClosedMsg;

        /// <summary>
        /// Reference - error message box for showing errors which can not be handled before sending service call.
        /// </summary>
        [SerializeField]
        public ErrorMessageBox _ErrorDialog;

        /// <summary>
        /// Reference - WinMsg
        /// </summary>
        [SerializeField]
        public WinMsgBox _WinMsgBox;

        /// <summary>
        /// Reference - Show the total information on the bottom of the grid-Qnty
        /// </summary>
        [SerializeField]
        public Text _TotalPlacedText;

        /// <summary>
        ///  Reference - Show the total information on the bottom of the grid-Pnt
        /// </summary>
        public Text _TotalPlacedQnty;

        /// <summary>
        /// Reference - reference of the bet button
        /// </summary>
        [SerializeField]
        private Button BetButton;

        /// <summary>
        /// Reference - Claim Ticket Window
        /// </summary>
        [SerializeField]
        public ClaimWindow _claimWindow;

        /// <summary>
        /// Print controller reference - found in the scene on start.
        /// </summary>
        [HideInInspector]
        public PrintHandler printController = null;

        /// <summary>
        /// Reference - advance controller which manages all advanced bet data
        /// </summary>
        [SerializeField]
        private AdvanceController advanceController;

        #endregion

        #region "Service Variables"

        /// <summary>
        /// For tracking bet in progress
        /// </summary>
        private bool _BetInProgress;

        #endregion

        #region "Utility Variables"

        /// <summary>
        /// Reference - ticket number input field
        /// </summary>
        [SerializeField]
        public InputField _txtTicketNo;

        /// <summary>
        /// Small label with quantity text box label - for Total 1
        /// </summary>
        [SerializeField]
        private Text txtTotal_1;

        /// <summary>
        /// Small label with quantity text box label - for Total 2
        /// </summary>
        [SerializeField]
        private Text txtTotal_2;

        /// <summary>
        /// Small label with quantity text box label - for Total 3
        /// </summary>
        [SerializeField]
        private Text txtTotal_3;

        /// <summary>
        /// Small label with quantity text box label - for Total 4
        /// </summary>
        [SerializeField]
        private Text txtTotal_4;

        /// <summary>
        /// Small label with quantity text box label - for Total 5
        /// </summary>
        [SerializeField]
        private Text txtTotal_5;

        /// <summary>
        /// Small label with quantity text box label - for Total 6
        /// </summary>
        [SerializeField]
        private Text txtTotal_6;

        /// <summary>
        /// Small label with quantity text box label - for Total 7
        /// </summary>
        [SerializeField]
        private Text txtTotal_7;

        /// <summary>
        /// Small label with quantity text box label - for Total 8
        /// </summary>
        [SerializeField]
        private Text txtTotal_8;

        /// <summary>
        /// Small label with quantity text box label - for Total 9
        /// </summary>
        [SerializeField]
        private Text txtTotal_9;

        /// <summary>
        /// Small label with quantity text box label - for Total 10
        /// </summary>
        [SerializeField]
        private Text txtTotal_10;

        [SerializeField]
        private Button btnPoint2;

        [SerializeField]
        private Button btnMarket;

        /// <summary>
        /// Reference - List of toggle
        /// </summary>
        [SerializeField]
        private List<SeriesSelector> SelectedSeries;

        /// <summary>
        /// Family mode switch: while it is on, CopyBoardToFamily writes one value into every cell
        /// whose last two Item characters belong to the family of the edited cell. BoardClear turns
        /// it off with SetIsOnWithoutNotify, so no change handler fires during a reset.
        /// </summary>
        [SerializeField]
        public Toggle checkFamily;

        #endregion

        #region "Matrix , Wheel and Result Variable"

        /// <summary>
        /// Refernce - represents Result window
        /// </summary>
        [SerializeField]
        private MatrixResult MatrixResultWindow;

        /// <summary>
        /// Reference - spin wheel
        /// </summary>
        [SerializeField]
        public SpinWheel _ResultWheel;

        /// <summary>
        /// Reference - result draw time
        /// </summary>
        [SerializeField]
        private Text ResultDrawTime;

        #endregion

        /// <summary>
        /// Odd/Even/All selector for typed row values. SelectRowCol_TextChanged reads the label
        /// text of the active toggle, and only the exact labels "Odd" and "Even" narrow a row to
        /// cells of that Index parity; any other label means all cells. BoardClear switches every
        /// toggle off and then turns the first child toggle on.
        /// </summary>
        [SerializeField]
        private ToggleGroup ToggleOddEven;

        /// <summary>
        /// Board background, tinted in TogglePageChanged with the ColorArrayBgColor entry at index
        /// ActiveSeriesR.
        /// </summary>
        [SerializeField]
        private Image BoardBgColor;

        /// <summary>
        /// Indexed directly by ActiveSeriesR, so it needs an entry for every ActiveSeriesR value
        /// the series selectors can produce; an index past the end throws IndexOutOfRangeException
        /// when the page changes.
        /// </summary>
        [SerializeField]
        private Color[] ColorArrayBgColor;

        #region "Chance Groups"

        /// <summary>
        /// Chance IDs grouped by their last digit - used for the group totals
        /// </summary>
        private int[] ChanceArray_0 = new int[] { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90 };
        /// <summary>
        /// Each array holds the ten ChanceIDs that end in one digit, and UpdateTotalText sums
        /// CardList entries per array. For example ChanceID 41 ends in 1, so it is counted in
        /// ChanceArray_1 and shown in txtTotal_2; the label number is the array digit plus one.
        /// </summary>
        private int[] ChanceArray_1 = new int[] { 1, 11, 21, 31, 41, 51, 61, 71, 81, 91 };
        private int[] ChanceArray_2 = new int[] { 2, 12, 22, 32, 42, 52, 62, 72, 82, 92 };
        private int[] ChanceArray_3 = new int[] { 3, 13, 23, 33, 43, 53, 63, 73, 83, 93 };
        private int[] ChanceArray_4 = new int[] { 4, 14, 24, 34, 44, 54, 64, 74, 84, 94 };
        private int[] ChanceArray_5 = new int[] { 5, 15, 25, 35, 45, 55, 65, 75, 85, 95 };
        private int[] ChanceArray_6 = new int[] { 6, 16, 26, 36, 46, 56, 66, 76, 86, 96 };
        private int[] ChanceArray_7 = new int[] { 7, 17, 27, 37, 47, 57, 67, 77, 87, 97 };
        private int[] ChanceArray_8 = new int[] { 8, 18, 28, 38, 48, 58, 68, 78, 88, 98 };
        private int[] ChanceArray_9 = new int[] { 9, 19, 29, 39, 49, 59, 69, 79, 89, 99 };

        #endregion
        #endregion

        #region "Screen Entry"

        /// <summary>
        /// Starting point of the scene
        /// </summary>
        private void Start()
        {
            // Start runs after Awake. It replaces the shared G100D state with a fresh
            // G100D_Preserve, so placed cards and selected series from an earlier visit to the
            // scene are dropped. It then starts the first draw-details request and wires up the
            // printer before touching the board.
            Debug.Log(SceneManager.GetActiveScene().name + "started.");

            //Initiate the runtime variables
            Static_RuntimeVariable.G100D = new G100D_Preserve();

            //Apply retailer setting
            if (BetButton != null && Static_RuntimeVariable.Retailer_Data!=null)
            {
                // With AutoBet on, the manual Bet button is hidden, and bets are sent by
                // Event_OnTimer_NoMoreBet when the betting window closes.
                BetButton.gameObject.SetActive(!Static_RuntimeVariable.Retailer_Data.AutoBet);
            }

            //Get draw timing data
            StartCoroutine(GetDrawtimeDetails(true));

            //Find the print controller from the scene
            printController = FindObjectOfType<PrintHandler>();

            // Set the controller reference.
            if (printController != null)
            {
                //Set popup message controller if exists
                printController.popupMsg = _PopupMessageBox;

                // Try to connect to the printer.
                printController.ConnectPrinter();
            }

            //Hide matrix result window
            if (MatrixResultWindow != null)
            {
                MatrixResultWindow.gameObject.SetActive(false);
            }

            // While a draw is being resolved the board is left as it is: BoardModify and the card
            // reset are skipped. Otherwise they run now, before GetDrawtimeDetails handles its
            // response in a later frame, because that coroutine only builds and sends its request
            // before its first yield.
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }

            //Modify the board
            BoardModify();

            //Clear existing cards
            Static_RuntimeVariable.G100D.CardList.Clear();
        }

        /// <summary>
        /// Awake runs before Start. Without Retailer_Data, a network-issue warning with a Reload
        /// action is raised and the sleep setting is left alone; Start still runs afterwards,
        /// because returning from Awake does not stop it. Otherwise Screen.sleepTimeout becomes -1,
        /// Unity's SleepTimeout.NeverSleep value, so the display does not dim while the game runs.
        /// </summary>
        private void Awake()
        {
            if (Static_RuntimeVariable.Retailer_Data == null)
            {
                _ErrorDialog.ShowError
                    (
                        Static_FixedVariable.Error_Code_NetworkIssue,
                        Static_FixedVariable.Error_Code_NetworkIssue,
                        ErrorSeverity.Warning,
                        "Reload",
                        ErrorCategory.Ethernet,
                        allowShow: false
                    );
                return;
            }

            //Reset the timeout for loading the scene
            Screen.sleepTimeout = -1;
        }
        #endregion

        #region "Button Click Event Handlers"
        /// <summary>
        /// On Click #Bet
        /// </summary>
        public void ButtonClick_Bet()
        {
            // Bet flow. A locked input returns silently. After that, each check below shows a
            // popup and returns, in this order: betting time closed, nothing placed, total under
            // the configured minimum, balance too low, an entry too small, an entry too large.
            // Only when all of them pass is the request built, the repeat copy taken, the
            // in-progress guard checked and PostBetDetails started.
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }
            // AllowBet on the timer bar decides whether the current draw still takes bets. When it
            // refuses, the bet is dropped with the time-over message.
            if (!_HealthBar.AllowBet())
            {
                _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_BetTimeOver,ErrorSeverity.Info);
                return;
            }

            //If advance selected, get the total count
            bool IsAdvanceBetting = Static_RuntimeVariable.AdvanceSelectedCount > 0;
            // AdvanceCnt multiplies the cost by the number of selected advance draws. For example
            // 3 selected draws and a total of 40 need a balance of at least 120; with no advance
            // selection the count is 1 and GameID is taken from Draw_Data.
            int AdvanceCnt = IsAdvanceBetting ? Static_RuntimeVariable.AdvanceSelectedCount : 1;



            //Get the card list
            int TotalAmount = Static_RuntimeVariable.G100D.CardList.Where(x => x.Point > 0).Sum(s => s.FinalQnty);

            //Check totalamount is gretter than 0.
            if (TotalAmount < 1)
            {
                // Reached when TotalAmount, the FinalQnty sum over entries with a positive Point,
                // is 0. FinalQnty is the cell value times QntyMultiplier as written by
                // StoreBoardData, and an empty CardList sums to 0 and stops here.
                _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_PlaceYourBetPlz,ErrorSeverity.Warning);
                return;
            }

            //Check the minimum total is placed, otherwise show the warning.
            if (TotalAmount < Static_SettingsVariable.MinTotalBet())
            {
                // Reached when the multiplied FinalQnty total, not the raw cell values, is below
                // MinTotalBet from the settings.
                _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_Minimum10Pnt,ErrorSeverity.Warning);
                return;
            }

            //Check valid balance otherwise show the warning
            if (TotalAmount * AdvanceCnt > Static_RuntimeVariable.Retailer_Data.Balance)
            {
                // Reached when the full cost over all advance draws, TotalAmount * AdvanceCnt,
                // exceeds the retailer balance, not just the cost of one draw.
                _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_LowBalance,ErrorSeverity.Warning);
                return;
            }

            //Check for the minimum limit like - 4 digit should be at least one.
            if (Static_RuntimeVariable.G100D.CardList.Where(d => d.FinalQnty > 0).ToList().Exists(x => x.FinalQnty < 2))
            {
                // Reached when any entry with a positive FinalQnty is below 2, so a single entry
                // of 1 blocks the whole bet. With a multiplier of 1, a cell value of 1 gives
                // FinalQnty 1 and is refused.
                _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_LimitLow,ErrorSeverity.Warning);
                return;
            }
            //Check max limit to place like - 007
            if (Static_RuntimeVariable.G100D.CardList.Where(d => d.FinalQnty > 0).ToList().Exists(x => x.FinalQnty > Static_SettingsVariable.MaxBetQuantity(x.ChanceID)))
            {
                // Per-chance upper limit: MaxBetQuantity is looked up with each entry's ChanceID,
                // so different series can have different ceilings, and one entry over its limit
                // blocks the whole bet.
                _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_LimitExceeded,ErrorSeverity.Warning);
                return;
            }

            //Build the request for post
            var DetailsData = new Models.TicketPost_Request()
            {
                AccessCode = Static_RuntimeVariable.Common_Request.AccessCode,
                AuthToken = Static_RuntimeVariable.Common_Request.AuthToken,
                AutoClaim = Static_RuntimeVariable.Retailer_Data.AutoClaim,
                GameID = IsAdvanceBetting ? 0 : Static_RuntimeVariable.Draw_Data.GameID,
                GameTypeID = Static_RuntimeVariable.Draw_Data.GameTypeID,
                RetailerID = Static_RuntimeVariable.Retailer_Data.ID,
                Details = Static_RuntimeVariable.G100D.CardList.Where(x => x.FinalQnty > 0)
                                .ToList().Select(y => new Models.TicketPost_Request.TicketDetails()
                                {
                                    ChanceID = y.ChanceID,
                                    Item = y.Item,
                                    Point = y.FinalQnty,
                                    Qnty = y.Point,
                                }).ToList(),
                TotalAmount = TotalAmount,
                GameIDLists = IsAdvanceBetting 
                ? advanceController.SelectedAdvance.OrderBy(x=>x.GameID).Select(
                    item=>new TicketPost_Request.GameIDList(){ 
                        ID=item.GameID,
                        DrawTime=item.DrawTime
                    }).ToList() 
                : null,
            };

            //Keep a copy of the placed details for repeat
            Static_RuntimeVariable.RepeatCardData.Clear();
            // The request details put FinalQnty into Point and the board Point into Qnty.
            // RepeatCardData gets separate copies of those details, so ButtonClick_Repeat can
            // later restore the board from Qnty, the raw cell value. Those copies are not touched
            // when PostBetDetails rewrites Item for LCHorse printing.
            Static_RuntimeVariable.RepeatCardData.AddRange(
                DetailsData.Details.Select(p => new Models.TicketPost_Request.TicketDetails()
                {
                    Item = p.Item,
                    ChanceID = p.ChanceID,
                    Point = p.Point,
                    Qnty = p.Qnty,
                }).ToList());

            //Check if Bet in Progress
            if (_BetInProgress)
            {
                // Guard against a second post while PostBetDetails is still waiting; the flag is
                // set here and cleared at the end of that coroutine.
                _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_BetInProgress, ErrorSeverity.Danger);
                return;
            }
            //Set the flag to bet in progress
            _BetInProgress = true;




            //START CALLING THE SERVICE - POST
            //-------------------------------------------

            StartCoroutine(PostBetDetails(DetailsData, IsAdvanceBetting));

            //-------------------------------------------
            //END CALLING THE SERVICE - POST
        }

        /// <summary>
        /// On Click #Clear
        /// </summary>
        public void ButtonClick_Clear()
        {
            // Clear resets the whole board through BoardClear, including every series and the
            // default series selection, and then drops any advance draw selection. While input is
            // locked BoardClear does nothing, but ResetAdvance and the popup below still run.
            BoardClear();

            if(advanceController!=null)
            {
                advanceController.ResetAdvance();
            }

            _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_BoardCleared,ErrorSeverity.Info);
        }

        /// <summary>
        /// ResetToDefaultBoard false keeps the active series indexes and the current selector as
        /// they are. True also moves back to series 0 and clicks the first series selector for
        /// G100D. Both paths empty CardList and the selected-series lists, so no placed data
        /// survives.
        /// </summary>
        private void BoardClear(bool ResetToDefaultBoard = true)
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }

            //Reset all odd even toggle
            if (ToggleOddEven != null)
            {
                // SetAllTogglesOff(true) sends the change events. Turning the first child toggle
                // on afterwards leaves that toggle active, which SelectRowCol_TextChanged relies
                // on when it reads the active toggle's label.
                ToggleOddEven.SetAllTogglesOff(true);
                ToggleOddEven.GetComponentsInChildren<Toggle>().FirstOrDefault().isOn = true;
            }

            //Clear Grid
            _PlaceItemList
                .Where(x => x.Quantity > 0)
                        .ToList()
                        .ForEach(x => { x.SetQuantity(0); });

            //Clear Card
            Static_RuntimeVariable.G100D.CardList.Clear();
            // SelectedSeriesC and SelectedSeriesR are emptied together with CardList, so the
            // series selections start empty after a clear.
            Static_RuntimeVariable.G100D.SelectedSeriesC.Clear();
            Static_RuntimeVariable.G100D.SelectedSeriesR.Clear();

            // FindObjectsOfType with true also returns inactive CardsKeyboardHandler objects, so
            // header inputs on hidden panels are emptied too.
            var rowColKeyboardHandlers = FindObjectsOfType<CardsKeyboardHandler>(true).ToList();
            if(rowColKeyboardHandlers!=null)
            {
                foreach (var item in rowColKeyboardHandlers)
                {
                    var inputBox = item.gameObject.GetComponentInChildren<InputField>();
                    if (inputBox != null)
                    {
                        inputBox.text = string.Empty;
                    }
                }
            }

            //Reset all toggle
            if (SelectedSeries != null)
            {
                SelectedSeries.ForEach(x => x.ClearToggle());
            }

            //Remove family selection
            if (checkFamily!=null)
            {
                // SetIsOnWithoutNotify avoids firing the family toggle's change handler while the
                // board is being reset.
                checkFamily.SetIsOnWithoutNotify(false);
            }

            //If not required to refresh the screen design the reset only the panel.
            if (ResetToDefaultBoard)
            {
                //Reset the card list
                Static_RuntimeVariable.G100D.ActiveSeriesR = 0;
                // Both series indexes go back to 0 before the first selector is clicked, so the
                // click starts from the first series.
                Static_RuntimeVariable.G100D.ActiveSeriesC = 0;
                if (Static_RuntimeVariable.SelectedGameType == GameType.G100D)
                {
                    // For G100D the first SeriesSelector is clicked with false passed to
                    // ButtonClicked; the other game types skip this.
                    SelectedSeries.First().ButtonClicked(false);
                }

            }

            //Recalculate the totals
            StoreBoardData();
            // StoreBoardData rewrites CardList from the now-empty cells, and UpdateTotalText then
            // shows zero totals.
            UpdateTotalText();
        }

        /// <summary>
        /// ButtonClick_Erase
        /// </summary>
        public void ButtonClick_Erase()
        {
            // Erase changes only cells whose ChanceType equals the active series, so values placed
            // on other series pages stay in CardList.
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }

            //Clear Grid
            //Clear to current toggle selected boards
            _PlaceItemList
                .Where(x => x.Quantity > 0 && x.ChanceType == Static_RuntimeVariable.G100D.ActiveSeriesCnR)
                        .ToList()
                        .ForEach(x => { x.SetQuantity(0); });

            //Clear Card is not required, as the recalculation of card list will remove
            //it automatically when value=0.

            //Clear by input
            var rowColKeyboardHandlers = FindObjectsOfType<CardsKeyboardHandler>(true).ToList();
            if (rowColKeyboardHandlers != null)
            {
                foreach (var item in rowColKeyboardHandlers)
                {
                    var inputBox = item.gameObject.GetComponentInChildren<InputField>();
                    if (inputBox != null)
                    {
                        inputBox.text = string.Empty;
                    }
                }
            }


            //On Erase focus on the first text box.
            _PlaceItemList.First().FocusText();

            //Recalculate the totals
            StoreBoardData();
            // StoreBoardData replaces only the active series entries, and other series stay
            // untouched. Unlike Clear, no popup is shown and the series selection is kept.
            UpdateTotalText();
        }

        /// <summary>
        /// ButtonClick_Random
        /// </summary>
        /// <param name="randomText"></param>
        public void ButtonClick_Random(InputField randomText)
        {
            // The count is read from the given field. Text that is not a whole number leaves
            // TotalRandom at 0, which still clears the board and then picks no cells.
            int TotalRandom = 0;
            int.TryParse(randomText.text, out TotalRandom);

            // Locked input stops here, after parsing. The steps below first zero every cell, then
            // shuffle all cells with OrderBy on a new Guid each and take TotalRandom of them,
            // setting each to 1. A count of 120 on a 100-cell board sets all 100.
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }

            //Set all value to zero, including the minimum values, so that this is a fresh start.
            //Clear Grid
            _PlaceItemList
                        .Where(x => x.Quantity > 0)
                        .ToList()
                        .ForEach(x => { x.SetQuantityExclMin(0); });

            //Change View
            //Select Random - X
            _PlaceItemList
                    .OrderBy(c => Guid.NewGuid())
                    .Take(TotalRandom)
                    .ToList()
                    .ForEach(b => { b.SetQuantityExclMin(1); });


            //Recalculate the totals
            StoreBoardData();
            //Copy the multi selected value to another board
            if (Static_RuntimeVariable.G100D.SelectedSeriesCnR.Count > 1)
            {
                // With more than one series selected, the freshly stored board is copied into
                // every selected series, replacing their entries; with one series only the active
                // one is stored.
                copyBoardToAnotherBoard();
            }
            UpdateTotalText();
        }


        /// <summary>
        /// EvenOddRandomClick_Left
        /// </summary>
        /// <param name="RandomAndChance"></param>
        public void ButtonClick_EvenOdd_Left(string RandomAndChance)
        {
            //Get Correct Enum from the cases. 
            string[] inputs = RandomAndChance.Split('_');
            // RandomAndChance is an action letter and a ChanceType joined by '_'. For example
            // "l_12" adds SelectedChip to the first half of the cells whose ChanceType is 12. A
            // string without '_' or with a non-numeric second part throws here.
            int ChanceType = Convert.ToInt32(inputs[1]);
            if (inputs[0] == "l" ||
                inputs[0] == "h" ||
                inputs[0] == "e" ||
                inputs[0] == "o" ||
                inputs[0] == "r" ||
                inputs[0] == "b")
            {
                // With 100 cells of that ChanceType, "l" takes positions 0-49 of the filtered
                // list; an odd count such as 11 takes 5.
                if (inputs[0] == "l")
                {
                    _PlaceItemList.Where(x => x.ChanceType == ChanceType)
                        .Take(_PlaceItemList.Where(d => d.ChanceType == ChanceType).ToList().Count / 2)
                        .ToList()
                        .ForEach(b => { b.SetQuantity(b.Quantity + Static_RuntimeVariable.SelectedChip); });
                }
                // For "h", Skip drops the first half of the matching cells, and
                // Take(_PlaceItemList.Count / 2) keeps up to half of the whole board from the
                // rest. With 100 matching cells out of 100 that is positions 50-99, and with 11
                // matching cells it is the last 6.
                if (inputs[0] == "h")
                {
                    _PlaceItemList.Where(x => x.ChanceType == ChanceType)
                     .Skip(_PlaceItemList.Where(d => d.ChanceType == ChanceType).ToList().Count / 2)
                     .Take(_PlaceItemList.Count / 2)
                     .ToList()
                     .ForEach(b => { b.SetQuantity(b.Quantity + Static_RuntimeVariable.SelectedChip); });

                }
                // Parity here is the position in the filtered sequence, not the cell's Index: "o"
                // picks positions 1, 3, 5 and so on, and "e" picks 0, 2, 4.
                if (inputs[0] == "o")
                {
                    _PlaceItemList.Where(x => x.ChanceType == ChanceType)
                        .Where((c, i) => i % 2 != 0)
                        .ToList()
                        .ForEach(b => { b.SetQuantity(b.Quantity + Static_RuntimeVariable.SelectedChip); });
                }
                if (inputs[0] == "e")
                {
                    _PlaceItemList.Where(x => x.ChanceType == ChanceType)
                        .Where((c, i) => i % 2 == 0)
                        .ToList()
                        .ForEach(b => { b.SetQuantity(b.Quantity + Static_RuntimeVariable.SelectedChip); });
                }
            }

            //Recalculate the totals
            StoreBoardData();
            //Copy the multi selected value to another board
            if (Static_RuntimeVariable.G100D.SelectedSeriesCnR.Count > 1)
            {
                copyBoardToAnotherBoard();
            }
            UpdateTotalText();
        }

        /// <summary>
        /// EvenOddRandomClick_Right
        /// </summary>
        /// <param name="RandomAndChance"></param>
        public void ButtonClick_EvenOdd_Right(string RandomAndChance)
        {
            //Get Correct Enum from the cases. 
            string[] inputs = RandomAndChance.Split('_');
            // Mirror of ButtonClick_EvenOdd_Left, with the same argument format and the same
            // choice of cells, but it subtracts SelectedChip instead of adding it; what a result
            // below zero becomes is up to SetQuantity.
            int ChanceType = Convert.ToInt32(inputs[1]);
            if (inputs[0] == "l" ||
                inputs[0] == "h" ||
                inputs[0] == "e" ||
                inputs[0] == "o" ||
                inputs[0] == "r" ||
                inputs[0] == "b")
            {
                if (inputs[0] == "l")
                {
                    _PlaceItemList.Where(x => x.ChanceType == ChanceType)
                        .Take(_PlaceItemList.Where(d => d.ChanceType == ChanceType).ToList().Count / 2)
                     .ToList()
                        .ForEach(b => { b.SetQuantity(b.Quantity - Static_RuntimeVariable.SelectedChip); });
                }
                if (inputs[0] == "h")
                {
                    _PlaceItemList.Where(x => x.ChanceType == ChanceType)
                        .Skip(_PlaceItemList.Where(d => d.ChanceType == ChanceType).ToList().Count / 2)
                        .Take(_PlaceItemList.Count / 2)
                         .ToList()
                        .ForEach(b => { b.SetQuantity(b.Quantity - Static_RuntimeVariable.SelectedChip); });
                }
                if (inputs[0] == "o")
                {
                    _PlaceItemList.Where(x => x.ChanceType == ChanceType)
                        .Where((c, i) => i % 2 != 0)
                        .ToList()
                        .ForEach(b => { b.SetQuantity(b.Quantity - Static_RuntimeVariable.SelectedChip); });
                }
                if (inputs[0] == "e")
                {
                    _PlaceItemList.Where(x => x.ChanceType == ChanceType)
                        .Where((c, i) => i % 2 == 0)
                        .ToList()
                        .ForEach(b => { b.SetQuantity(b.Quantity - Static_RuntimeVariable.SelectedChip); });
                }
            }

            //Recalculate the totals
            StoreBoardData();
            //Copy the multi selected value to another board
            if (Static_RuntimeVariable.G100D.SelectedSeriesCnR.Count > 1)
            {
                copyBoardToAnotherBoard();
            }
            UpdateTotalText();
        }

        /// <summary>
        /// ButtonClickLeft_SelectRowCol
        /// </summary>
        /// <param name="senderName"></param>
        public void ButtonClickLeft_SelectRowCol(string senderName)
        {
            // Left click on a row or column header adds the current chip to each cell in it.
            // senderName carries the header name, such as "r_4".
            RowColMultiValueChange(senderName
                ,Static_RuntimeVariable.SelectedChip
                , Static_Function.MathAction.Add);
        }

        /// <summary>
        /// ButtonClickRight_SelectRowCol
        /// </summary>
        /// <param name="senderName"></param>
        public void ButtonClickRight_SelectRowCol(string senderName)
        {
            // Right click subtracts the current chip from each cell of the row or column.
            RowColMultiValueChange(senderName
                , Static_RuntimeVariable.SelectedChip
                , Static_Function.MathAction.Substract);
        }

        /// <summary>
        /// SelectRowCol_TextChanged
        /// </summary>
        /// <param name="inputVal"></param>
        public void SelectRowCol_TextChanged(string inputVal)
        {
            // Typed values apply to all cells of a row unless the active toggle in ToggleOddEven
            // is labelled exactly "Odd" or "Even".
            Static_Function.OddEvenAll oddEvenAll = Static_Function.OddEvenAll.All;
            if (ToggleOddEven != null)
            {
                // The FirstOrDefault result of ActiveToggles is dereferenced directly, so this
                // expects one toggle to be active, as BoardClear leaves it.
                var toggleName = ToggleOddEven.ActiveToggles().FirstOrDefault().GetComponentInChildren<Text>().text;
                if (toggleName == "Odd")
                {
                    oddEvenAll = Static_Function.OddEvenAll.Odd;
                }
                if (toggleName == "Even")
                {
                    oddEvenAll = Static_Function.OddEvenAll.Even;
                }
            }

            // The header name is taken from the parent of the currently selected UI object, the
            // field being typed in, so that parent must be named like "r_3" or "c_7".
            var senderName = EventSystem.current.currentSelectedGameObject.transform.parent.name;

            // An empty inputVal makes inputVal[0] throw. The empty catch swallows it, and control
            // continues to the row/column branch, where empty text parses to 0 and sets the whole
            // row or column to 0.
            try
            {
                //Barcode input is forwarded to the claim window
                if (char.ToUpper(inputVal[0]) == char.ToUpper(Static_Keyboard.Key_Barcode))
                {
                    // Text that starts with the barcode key is treated as scanner input and never
                    // reaches the grid. Only once it is longer than two characters and also ends
                    // with the key is it sent to the claim window; shorter or unfinished input
                    // just returns, so partial scans are ignored keystroke by keystroke.
                    if (inputVal.Length > 2 && char.ToUpper(inputVal[inputVal.Length - 1]) == char.ToUpper(Static_Keyboard.Key_Barcode))
                    {
                        _claimWindow.ShowWindowWithTicketID(inputVal);

                        //Clear the entered value from the sender field
                        var senderObject = GameObject.Find(senderName);
                        InputField senderInput = null;
                        if (senderObject != null)
                        {
                            senderInput = senderObject.GetComponentInChildren<InputField>();
                        }
                        if (senderInput != null)
                        {
                            // The scanned text is removed from the sending field without notify,
                            // so clearing it does not re-enter this handler.
                            senderInput.SetTextWithoutNotify(string.Empty);
                        }
                    }
                    return;
                }
            }
            catch (Exception)
            {
            }

            // Only senders whose name starts with "r" or "c" change the grid.
            if (senderName.StartsWith("r") || senderName.StartsWith("c"))
            {
                //parse the int and call the row col change
                int fixedValue = 0;
                // Non-numeric text parses to 0 and, through the Fixed action, sets the cells to 0.
                int.TryParse(inputVal, out fixedValue);

                RowColMultiValueChange(
                    senderName,
                    fixedValue,
                    Static_Function.MathAction.Fixed,
                    oddEvenAll);
            }
        }


        /// <summary>
        /// RowColMultiValueChange
        /// </summary>
        /// <param name="senderName"></param>
        /// <param name="value"></param>
        public void RowColMultiValueChange(
            string senderName,
            int value,
            Static_Function.MathAction action,
            Static_Function.OddEvenAll oddEven = Static_Function.OddEvenAll.All)
        {
            // Shared by header clicks and typed header values. The sender name is split on '_':
            // "r" before it means a row and anything else is treated as a column, and the part
            // after it is the position. For example "c_5" selects the cells with ColPosition 5.
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }
            string[] rangeItem = senderName.Split('_');
            bool isRow = rangeItem[0] == "r";
            int? Index = Convert.ToInt32(rangeItem[1]);
            List<MultiPlayCards> TempList_Temp = new List<MultiPlayCards>();
            if (isRow)
            {
                switch (oddEven)
                {
                    case Static_Function.OddEvenAll.All:
                        TempList_Temp = _PlaceItemList.Where(a => a.RowPosition == Index).ToList();
                        break;
                    // For rows, the odd/even choice tests the cell's Index, not its place in the
                    // row. In row 2 with Odd, only cells with odd Index values change.
                    case Static_Function.OddEvenAll.Odd:
                        TempList_Temp = _PlaceItemList.Where(a => a.RowPosition == Index && a.Index % 2 != 0).ToList();
                        break;
                    case Static_Function.OddEvenAll.Even:
                        TempList_Temp = _PlaceItemList.Where(a => a.RowPosition == Index && a.Index % 2 == 0).ToList();
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Columns ignore the odd/even choice and always take every cell with that
                // ColPosition.
                TempList_Temp = _PlaceItemList.Where(a => a.ColPosition == Index).ToList();
            }

            switch (action)
            {
                case Static_Function.MathAction.Add:
                    TempList_Temp.ForEach(b => { b.SetQuantity(b.Quantity + value); });
                    break;
                case Static_Function.MathAction.Substract:
                    TempList_Temp.ForEach(b => { b.SetQuantity(b.Quantity - value); });
                    break;
                case Static_Function.MathAction.Fixed:
                    // Fixed overwrites each selected cell, so typing 5 in a row header sets every
                    // cell in that row to 5 whatever they held before.
                    TempList_Temp.ForEach(b => { b.SetQuantity(value); });
                    break;
                default:
                    break;
            }

            //Recalculate the totals
            //Copy the multi selected value to another board
            if(Static_RuntimeVariable.G100D.SelectedSeriesCnR.Count > 1)
            {
                // StoreBoardData runs in both branches. copyBoardToAnotherBoard reads the board
                // cells directly and replaces the entries of every selected series, and it calls
                // UpdateTotalText itself before the call below.
                StoreBoardData();
                copyBoardToAnotherBoard();
            }
            else
            {
                //Recalculate the totals
                StoreBoardData();
            }

            UpdateTotalText();
        }


        /// <summary>
        /// ButtonClick_Double
        /// </summary>
        public void ButtonClick_Double()
        {
            // Doubles every cell that has a value, so 7 becomes 14, while empty cells stay at 0.
            // The stored CardList and the other selected series are updated afterwards.
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }
            //Change View
            _PlaceItemList
                .Where(x => x.Quantity > 0)
                        .ToList()
                        .ForEach(x => { x.SetQuantity(x.Quantity * 2); });

            //Show The Popup Message.
            _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_BoardMultiplied,ErrorSeverity.Info);

            //Recalculate the totals
            StoreBoardData();
            //Copy the multi selected value to another board
            if (Static_RuntimeVariable.G100D.SelectedSeriesCnR.Count > 1)
            {
                copyBoardToAnotherBoard();
            }
            UpdateTotalText();
        }

        /// <summary>
        /// ButtonClick_Repeat
        /// </summary>
        public void ButtonClick_Repeat()
        {
            // Repeat puts the last bet's cell values back. Each saved entry looks for the cell
            // with the same Item and a ChanceType equal to the saved ChanceID, and that cell gets
            // the saved Qnty, which holds the raw board value.
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }
            //Change View
            //Change All the Grid with the income values
            Static_RuntimeVariable.RepeatCardData
                        .ForEach(item =>
                        {
                            // Entries with no matching cell, such as G100D entries whose series
                            // prefix differs from the active series, are skipped by ?. . Cells not
                            // in the saved data keep whatever they had, because the board is not
                            // cleared first.
                            _PlaceItemList.Where(x => x.Item == item.Item && x.ChanceType == item.ChanceID)
                                        .FirstOrDefault()
                                        ?.SetQuantity(Convert.ToInt32(item.Qnty));
                        });

            //Show The Popup Message.
            _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_BoardRepeated,ErrorSeverity.Info);

            //Recalculate the totals
            StoreBoardData();
            UpdateTotalText();
        }
        #endregion

        #region "Utility Methods"

        /// <summary>
        /// Update the Total Quantity Textbox and Amount Textbox
        /// It will consider the advance Selected count in the calculation
        /// </summary>
        public void UpdateTotalText()
        {
            // Point sums show the raw cell values and FinalQnty sums show the multiplied values.
            // When advance draws are selected, every figure shown is multiplied by their count, so
            // the screen shows the cost across all draws while CardList itself is not changed.
            int AdvanceSelectedCount = Static_RuntimeVariable.AdvanceSelectedCount;
            int TotalP = 0, TotalQ = 0;

            int Point_T0 = 0
                , Point_T1 = 0
                , Point_T2 = 0
                , Point_T3 = 0
                , Point_T4 = 0
                , Point_T5 = 0
                , Point_T6 = 0
                , Point_T7 = 0
                , Point_T8 = 0
                , Point_T9 = 0;
            int Qnty_T0 = 0
                , Qnty_T1 = 0
                , Qnty_T2 = 0
                , Qnty_T3 = 0
                , Qnty_T4 = 0
                , Qnty_T5 = 0
                , Qnty_T6 = 0
                , Qnty_T7 = 0
                , Qnty_T8 = 0
                , Qnty_T9 = 0;
            // G100D shows ten group totals, grouped by the last digit of ChanceID, plus the grand
            // totals; the other game types only fill the two grand totals.
            if (Static_RuntimeVariable.SelectedGameType == Static.GameType.G100D)
            {
                //Calculate total 1 group
                Point_T0 = Static_RuntimeVariable.G100D.CardList.Where(x => ChanceArray_0.Contains(x.ChanceID)).Sum(x => x.Point);
                Point_T1 = Static_RuntimeVariable.G100D.CardList.Where(x => ChanceArray_1.Contains(x.ChanceID)).Sum(x => x.Point);
                Point_T2 = Static_RuntimeVariable.G100D.CardList.Where(x => ChanceArray_2.Contains(x.ChanceID)).Sum(x => x.Point);
                Point_T3 = Static_RuntimeVariable.G100D.CardList.Where(x => ChanceArray_3.Contains(x.ChanceID)).Sum(x => x.Point);
                Point_T4 = Static_RuntimeVariable.G100D.CardList.Where(x => ChanceArray_4.Contains(x.ChanceID)).Sum(x => x.Point);
                Point_T5 = Static_RuntimeVariable.G100D.CardList.Where(x => ChanceArray_5.Contains(x.ChanceID)).Sum(x => x.Point);
                Point_T6 = Static_RuntimeVariable.G100D.CardList.Where(x => ChanceArray_6.Contains(x.ChanceID)).Sum(x => x.Point);
                Point_T7 = Static_RuntimeVariable.G100D.CardList.Where(x => ChanceArray_7.Contains(x.ChanceID)).Sum(x => x.Point);
                Point_T8 = Static_RuntimeVariable.G100D.CardList.Where(x => ChanceArray_8.Contains(x.ChanceID)).Sum(x => x.Point);
                Point_T9 = Static_RuntimeVariable.G100D.CardList.Where(x => ChanceArray_9.Contains(x.ChanceID)).Sum(x => x.Point);
                //Calculate total 2 group
                Qnty_T0 = Static_RuntimeVariable.G100D.CardList.Where(x => ChanceArray_0.Contains(x.ChanceID)).Sum(x => x.FinalQnty);
                Qnty_T1 = Static_RuntimeVariable.G100D.CardList.Where(x => ChanceArray_1.Contains(x.ChanceID)).Sum(x => x.FinalQnty);
                Qnty_T2 = Static_RuntimeVariable.G100D.CardList.Where(x => ChanceArray_2.Contains(x.ChanceID)).Sum(x => x.FinalQnty);
                Qnty_T3 = Static_RuntimeVariable.G100D.CardList.Where(x => ChanceArray_3.Contains(x.ChanceID)).Sum(x => x.FinalQnty);
                Qnty_T4 = Static_RuntimeVariable.G100D.CardList.Where(x => ChanceArray_4.Contains(x.ChanceID)).Sum(x => x.FinalQnty);
                Qnty_T5 = Static_RuntimeVariable.G100D.CardList.Where(x => ChanceArray_5.Contains(x.ChanceID)).Sum(x => x.FinalQnty);
                Qnty_T6 = Static_RuntimeVariable.G100D.CardList.Where(x => ChanceArray_6.Contains(x.ChanceID)).Sum(x => x.FinalQnty);
                Qnty_T7 = Static_RuntimeVariable.G100D.CardList.Where(x => ChanceArray_7.Contains(x.ChanceID)).Sum(x => x.FinalQnty);
                Qnty_T8 = Static_RuntimeVariable.G100D.CardList.Where(x => ChanceArray_8.Contains(x.ChanceID)).Sum(x => x.FinalQnty);
                Qnty_T9 = Static_RuntimeVariable.G100D.CardList.Where(x => ChanceArray_9.Contains(x.ChanceID)).Sum(x => x.FinalQnty);
                //Calculate sum
                TotalP = Point_T0 + Point_T1 + Point_T2 + Point_T3 + Point_T4 + Point_T5 + Point_T6 + Point_T7 + Point_T8 + Point_T9;
                // Each ChanceID from 0 to 99 appears in exactly one group array, so these sums
                // equal the plain CardList sums while ChanceIDs stay in that range; entries
                // outside it are left out of the G100D totals.
                TotalQ = Qnty_T0 + Qnty_T1 + Qnty_T2 + Qnty_T3 + Qnty_T4 + Qnty_T5 + Qnty_T6 + Qnty_T7 + Qnty_T8 + Qnty_T9;

                //Advance selection doesn't exists.
                if (AdvanceSelectedCount == 0)
                {
                    // Each group label shows two lines, the Point sum and then the FinalQnty sum.
                    // For example, entries with Points 5 and 3 and a multiplier of 2 in group 0
                    // give "8" over "16".
                    txtTotal_1.text = Point_T0.ToString() + Environment.NewLine + Qnty_T0.ToString();
                    txtTotal_2.text = Point_T1.ToString() + Environment.NewLine + Qnty_T1.ToString();
                    txtTotal_3.text = Point_T2.ToString() + Environment.NewLine + Qnty_T2.ToString();
                    txtTotal_4.text = Point_T3.ToString() + Environment.NewLine + Qnty_T3.ToString();
                    txtTotal_5.text = Point_T4.ToString() + Environment.NewLine + Qnty_T4.ToString();
                    txtTotal_6.text = Point_T5.ToString() + Environment.NewLine + Qnty_T5.ToString();
                    txtTotal_7.text = Point_T6.ToString() + Environment.NewLine + Qnty_T6.ToString();
                    txtTotal_8.text = Point_T7.ToString() + Environment.NewLine + Qnty_T7.ToString();
                    txtTotal_9.text = Point_T8.ToString() + Environment.NewLine + Qnty_T8.ToString();
                    txtTotal_10.text = Point_T9.ToString() + Environment.NewLine + Qnty_T9.ToString();
                    // _TotalPlacedQnty receives the Point total and _TotalPlacedText the FinalQnty
                    // total; the FinalQnty total is the figure ButtonClick_Bet checks and sends.
                    _TotalPlacedQnty.text = TotalP.ToString();
                    _TotalPlacedText.text = TotalQ.ToString();
                }
                else
                {
                    // With 2 advance draws, a group with Point sum 8 and FinalQnty sum 16 shows
                    // "16" over "32".
                    txtTotal_1.text = (Point_T0 * AdvanceSelectedCount).ToString() + Environment.NewLine + (Qnty_T0 * AdvanceSelectedCount).ToString();
                    txtTotal_2.text = (Point_T1 * AdvanceSelectedCount).ToString() + Environment.NewLine + (Qnty_T1 * AdvanceSelectedCount).ToString();
                    txtTotal_3.text = (Point_T2 * AdvanceSelectedCount).ToString() + Environment.NewLine + (Qnty_T2 * AdvanceSelectedCount).ToString();
                    txtTotal_4.text = (Point_T3 * AdvanceSelectedCount).ToString() + Environment.NewLine + (Qnty_T3 * AdvanceSelectedCount).ToString();
                    txtTotal_5.text = (Point_T4 * AdvanceSelectedCount).ToString() + Environment.NewLine + (Qnty_T4 * AdvanceSelectedCount).ToString();
                    txtTotal_6.text = (Point_T5 * AdvanceSelectedCount).ToString() + Environment.NewLine + (Qnty_T5 * AdvanceSelectedCount).ToString();
                    txtTotal_7.text = (Point_T6 * AdvanceSelectedCount).ToString() + Environment.NewLine + (Qnty_T6 * AdvanceSelectedCount).ToString();
                    txtTotal_8.text = (Point_T7 * AdvanceSelectedCount).ToString() + Environment.NewLine + (Qnty_T7 * AdvanceSelectedCount).ToString();
                    txtTotal_9.text = (Point_T8 * AdvanceSelectedCount).ToString() + Environment.NewLine + (Qnty_T8 * AdvanceSelectedCount).ToString();
                    txtTotal_10.text = (Point_T9 * AdvanceSelectedCount).ToString() + Environment.NewLine + (Qnty_T9 * AdvanceSelectedCount).ToString();
                    _TotalPlacedQnty.text = (TotalP * AdvanceSelectedCount).ToString();
                    _TotalPlacedText.text = (TotalQ * AdvanceSelectedCount).ToString();
                }
            }
            else
            {
                //Calculate total 1 group
                Point_T0 = Static_RuntimeVariable.G100D.CardList.Sum(x => x.Point);
                // The other game types sum all of CardList without grouping.
                Qnty_T0 = Static_RuntimeVariable.G100D.CardList.Sum(x => x.FinalQnty);

                if (AdvanceSelectedCount == 0)
                {
                    _TotalPlacedQnty.text = Point_T0.ToString();
                    _TotalPlacedText.text = Qnty_T0.ToString();
                }
                else
                {
                    _TotalPlacedQnty.text = (Point_T0 * AdvanceSelectedCount).ToString();
                    _TotalPlacedText.text = (Qnty_T0 * AdvanceSelectedCount).ToString();
                }
            }
        }

        #endregion

        #region "Service Call Methods"

        /// <summary>
        /// GetDrawtimeDetails
        /// </summary>
        /// <param name="FirstTimeRun"></param>
        /// <returns></returns>
        IEnumerator GetDrawtimeDetails(bool FirstTimeRun)
        {
            // The request body is the shared Common_Request, serialized to JSON and attached as
            // raw bytes to a GET request.
            var jsonData = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));

            // FirstTimeRun is formatted into the service URL: true from Start and false after each
            // result spin.
            string serviceURL = String.Format(Static_ServiceVariable.ServiceURL_GetGameDetails,FirstTimeRun);

            // on invalid selection it will throw exception
            using (UnityWebRequest www = UnityWebRequest.Get(serviceURL))
            {
                // Force patch to accept for accepting cert
                www.certificateHandler = new AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
                www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
                www.downloadHandler = new DownloadHandlerBuffer();
                www.uploadHandler = new UploadHandlerRaw(jsonData);
                www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
                // The coroutine pauses here until the request completes or reaches
                // ServiceRequestTimeout.
                yield return www.SendWebRequest();

                if (www.error == null)
                {
                    //GOT RESPONSE
                    //Get the Response Message
                    var response = JsonConvert.DeserializeObject<Models.GetGameDetails_Response>(www.downloadHandler.text);

                    //If status is true the player can continue to play the game, otherwise step back to the login page
                    if (response.Status)
                    {
                        // Draw_Data becomes the source for the bet's GameID and GameTypeID, the
                        // print header, the old results and the spin draw time label.
                        // Common_Request.GameID is kept in step, so later requests such as
                        // GetCurrentResult carry the new draw.
                        Static_RuntimeVariable.Draw_Data = response;
                        Static_RuntimeVariable.Common_Request.GameID = response.GameID;
                        
                        _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_PlaceYourBetPlz,ErrorSeverity.Info);

                        // The timer bar is restarted from the server's DrawTime and CurrentTime,
                        // and its events drive the rest of the draw cycle in this class.
                        _HealthBar.StartTimer(Static_RuntimeVariable.Draw_Data.DrawTime, Static_RuntimeVariable.Draw_Data.CurrentTime);

                        _HealthBar.RefreshBalance(0);

                        //Clear the cards
                        if (Static_RuntimeVariable.SelectedGameType == GameType.G100D)
                        {
                            // For G100D the board is reset at each new draw, and the reset also
                            // moves back to series 0; the other game types keep their cells.
                            BoardClear();
                        }

                        // Old results are refreshed before the first cell takes focus.
                        RefreshOldResultList(FirstTimeRun);
                        _PlaceItemList.First().FocusText();
                    }
                    else
                    {
                        // A reply with Status false shows the draw-details error with a Reload
                        // action. Transport failures below split into network errors, with a Login
                        // action, and other request errors, with a Reload action.
                        _ErrorDialog.ShowError
                            (
                                Static_FixedVariable.Error_Code_UnableToGetDrawDetails,
                                Static_FixedVariable.Error_Code_UnableToGetDrawDetails,
                                ErrorSeverity.Warning,
                                "Reload",
                                ErrorCategory.Server,
                                allowShow: false
                            );
                    }
                }
                else
                {
                    //GOT ERROR
                    //Show the alert-message with the reason 
                    if (www.isNetworkError)
                    {
                        _ErrorDialog.ShowError
                           (
                                Static_FixedVariable.Error_Code_NetworkIssue,
                                Static_Function.TruncateLongString(www.error, 100),
                                ErrorSeverity.Danger,
                                "Login",
                                ErrorCategory.Ethernet,
                                allowShow: false
                           );
                    }
                    else
                    {
                        _ErrorDialog.ShowError
                           (
                               Static_FixedVariable.Message_TicketPostError,
                               Static_Function.TruncateLongString(www.error, 100),
                                ErrorSeverity.Warning,
                                "Reload",
                                ErrorCategory.Server,
                                allowShow: false
                           );
                    }
                }
            }
        }

        /// <summary>
        /// PostBetDetails
        /// </summary>
        IEnumerator PostBetDetails(Models.TicketPost_Request objReqData, bool advanceExist)
        {
            // Advance bets go to a separate ticket-post endpoint. The JSON body is the same
            // TicketPost_Request either way, with GameID 0 and GameIDLists filled in for advance
            // bets.
            string serviceURL = string.Empty;   
            if(advanceExist)
            {
                serviceURL = Static_ServiceVariable.ServiceURL_TicketPostAdvance;
            }
            else
            {
                serviceURL = Static_ServiceVariable.ServiceURL_TicketPost;
            }

            var RequestJson = JsonConvert.SerializeObject(objReqData);

            // on invalid selection it will throw exception
            using (UnityWebRequest www = UnityWebRequest.Post(serviceURL, RequestJson))
            {
                // Force patch to accept for accepting cert
                www.certificateHandler = new AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
                www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
                www.downloadHandler = new DownloadHandlerBuffer();

                var jsonData = System.Text.Encoding.UTF8.GetBytes(RequestJson);
                // UnityWebRequest.Post with a string body would send it form-encoded, so the
                // upload handler is replaced with the raw UTF-8 JSON bytes and the content header
                // is set explicitly.
                www.uploadHandler = new UploadHandlerRaw(jsonData);
                www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
                yield return www.SendWebRequest();

                // The success and failure paths all fall through to the end of the using block,
                // where _BetInProgress is cleared so the next Bet click is accepted.
                if (www.error == null)
                {
                    //GOT RESPONSE
                    //Get the Response Message
                    var response = JsonConvert.DeserializeObject<Models.TicketPost_Response>(www.downloadHandler.text);

                    //If status is true the player can continue to play the game, otherwise step back to the login page
                    if (response.Status)
                    {
                        //Clear the board on success
                        BoardClear();

                        // The BoardClear just above keeps its input-lock check. When the post was
                        // started by the auto-bet in Event_OnTimer_NoMoreBet, LockUserInput is set
                        // right after the request goes out, so unless the spin has already
                        // completed, BoardClear returns without clearing.
                        if (advanceController != null)
                        {
                            advanceController.ResetAdvance();
                        }

                        //Update the players latest balance
                        Static_RuntimeVariable.Retailer_Data.Balance = response.Balance;

                        //Show the message
                        _HealthBar.RefreshBalance(0);

                        // The success popup shows "Count#" and the number of tickets for advance
                        // bets, or the single TicketID otherwise.
                        _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_TicketPostSucceeded + (advanceExist ? " Count#" + response.TicketIDList.Count.ToString() : response.TicketID.ToString()),ErrorSeverity.Info);

                        bool IsHorsePrint = true;
                        // For LCHorse, each detail Item gets "-" and the horse name appended
                        // before printing, and IsHorsePrint becomes false. This changes objReqData
                        // only, not the RepeatCardData copies.
                        if (Static_RuntimeVariable.SelectedGameType == GameType.LCHorse)
                        {
                            objReqData.Details.ForEach(x => { x.Item = x.Item + "-" + Static_Function.GetHorseNameByResult(x.Item); });
                            IsHorsePrint = false;
                        }

                        // Call the print function.
                        //Print multiple tickets
                        if(advanceExist)
                        {
                            // One ticket is printed per returned ID, paired by position with
                            // GameIDLists, which ButtonClick_Bet sorted by GameID. The pairing
                            // expects the server to return ticket IDs in that order and no more of
                            // them than GameIDLists holds.
                            for (int i = 0; i < response.TicketIDList.Count; i++)
                            {
                                int TicketID = response.TicketIDList[i];
                                int GameID = objReqData.GameIDLists[i].ID;
                                DateTime DrawTime = objReqData.GameIDLists[i].DrawTime;
                                // Each print sits in its own try, so a printer failure on one
                                // ticket does not stop the others or the LastTicketID update.
                                try
                                {
                                    if (printController != null)
                                    {
                                        printController.PrintTicket(
                                            Static_RuntimeVariable.Draw_Data.GameName,
                                            GameID,
                                            DrawTime,
                                            response.TicketTime,
                                            objReqData.TotalAmount,
                                            objReqData.Details.OrderBy(x=>x.Item).ToList(),
                                            TicketID.ToString(),
                                            false,
                                            IsHorsePrint);
                                    }
                                }
                                catch (Exception)
                                {
                                    //Skip the printer error                                    
                                }
                            }
                        }
                        else
                        {
                            //Print normal tickets
                            //Print ticket
                            try
                            {
                                if (printController != null)
                                {
                                    printController.PrintTicket(
                                        Static_RuntimeVariable.Draw_Data.GameName,
                                        Static_RuntimeVariable.Draw_Data.GameID,
                                        Static_RuntimeVariable.Draw_Data.DrawTime,
                                        response.TicketTime,
                                        objReqData.TotalAmount,
                                        objReqData.Details.OrderBy(x => x.Item).ToList(),
                                        response.TicketID.ToString(),
                                        false,
                                        IsHorsePrint);
                                }
                            }
                            catch (Exception)
                            {
                                //Skip the printer error
                            }
                        }

                        //Store last ticket for reprint
                        if (Static_RuntimeVariable.SelectedGameType == GameType.G100D)
                        {
                            // LastTicketID feeds ReprintLastTicket. When TicketID is 0, the last
                            // entry of TicketIDList is stored instead, so IDs 501, 502 and 503
                            // store 503.
                            Static_RuntimeVariable.G100D.LastTicketID = response.TicketID == 0 ? response.TicketIDList[response.TicketIDList.Count - 1] : response.TicketID;
                        }

                    }
                    else
                    {
                        //Show the message
                        _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_TicketPostError + response.Message,ErrorSeverity.Danger);
                    }
                }
                else
                {
                    //GOT ERROR
                    //Show the alert-message with the reason 
                    if (www.isNetworkError)
                    {
                        _ErrorDialog.ShowError
                           (
                                Static_FixedVariable.Error_Code_NetworkIssue,
                                Static_Function.TruncateLongString(www.error,100),
                                ErrorSeverity.Danger,
                                "Login",
                                ErrorCategory.Ethernet,
                                allowShow: false
                           );
                    }
                    else
                    {
                        _ErrorDialog.ShowError
                           (
                               Static_FixedVariable.Message_TicketPostError,
                               Static_Function.TruncateLongString(www.error, 100),
                                ErrorSeverity.Warning,
                                "Reload",
                                ErrorCategory.Server,
                                allowShow: false
                           );
                    }
                }

                //Reset the paying flat
                _BetInProgress = false;
            }
        }
        #endregion

        #region "Last Result Service Call"
        /// <summary>
        /// RefreshOldResultList
        /// </summary>
        private void RefreshOldResultList(bool FirstTimeRun)
        {
            // Fills the fixed set of result panels from Draw_Data.OldResultList, with entry 0
            // first, and sets the wheel's last result. Without retailer data or a result list it
            // leaves the panels unchanged.
            if (Static_RuntimeVariable.Retailer_Data == null) return;

            //Replace existing list with the requested data
            if (Static_RuntimeVariable.Draw_Data.OldResultList == null) return;

            var resultList = Static_RuntimeVariable.Draw_Data.OldResultList;
            int AvailableResults = resultList.Count;

            // Panels beyond the available results are blanked. With 3 results and 5 panels, panels
            // 0-2 are filled and 3 and 4 cleared; with 8 results and 5 panels, only the first 5
            // results are shown.
            int PanelSize = _OldResultList.Length;
            for (int i = 0; i < PanelSize; i++)
            {

                if (i + 1 <= AvailableResults)
                {
                    var rList = resultList[i];
                    List<string> rGridViewItems = new List<string>();
                    if (Static_RuntimeVariable.SelectedGameType == Static.GameType.G100D)
                    {
                        // For G100D the hundred R_ fields are handed to the panel in order, R_00
                        // to R_99; the other game types pass an empty list.
                        rGridViewItems.Add(rList.R_00);
                        rGridViewItems.Add(rList.R_01);
                        rGridViewItems.Add(rList.R_02);
                        rGridViewItems.Add(rList.R_03);
                        rGridViewItems.Add(rList.R_04);
                        rGridViewItems.Add(rList.R_05);
                        rGridViewItems.Add(rList.R_06);
                        rGridViewItems.Add(rList.R_07);
                        rGridViewItems.Add(rList.R_08);
                        rGridViewItems.Add(rList.R_09);
                        rGridViewItems.Add(rList.R_10);
                        rGridViewItems.Add(rList.R_11);
                        rGridViewItems.Add(rList.R_12);
                        rGridViewItems.Add(rList.R_13);
                        rGridViewItems.Add(rList.R_14);
                        rGridViewItems.Add(rList.R_15);
                        rGridViewItems.Add(rList.R_16);
                        rGridViewItems.Add(rList.R_17);
                        rGridViewItems.Add(rList.R_18);
                        rGridViewItems.Add(rList.R_19);
                        rGridViewItems.Add(rList.R_20);
                        rGridViewItems.Add(rList.R_21);
                        rGridViewItems.Add(rList.R_22);
                        rGridViewItems.Add(rList.R_23);
                        rGridViewItems.Add(rList.R_24);
                        rGridViewItems.Add(rList.R_25);
                        rGridViewItems.Add(rList.R_26);
                        rGridViewItems.Add(rList.R_27);
                        rGridViewItems.Add(rList.R_28);
                        rGridViewItems.Add(rList.R_29);
                        rGridViewItems.Add(rList.R_30);
                        rGridViewItems.Add(rList.R_31);
                        rGridViewItems.Add(rList.R_32);
                        rGridViewItems.Add(rList.R_33);
                        rGridViewItems.Add(rList.R_34);
                        rGridViewItems.Add(rList.R_35);
                        rGridViewItems.Add(rList.R_36);
                        rGridViewItems.Add(rList.R_37);
                        rGridViewItems.Add(rList.R_38);
                        rGridViewItems.Add(rList.R_39);
                        rGridViewItems.Add(rList.R_40);
                        rGridViewItems.Add(rList.R_41);
                        rGridViewItems.Add(rList.R_42);
                        rGridViewItems.Add(rList.R_43);
                        rGridViewItems.Add(rList.R_44);
                        rGridViewItems.Add(rList.R_45);
                        rGridViewItems.Add(rList.R_46);
                        rGridViewItems.Add(rList.R_47);
                        rGridViewItems.Add(rList.R_48);
                        rGridViewItems.Add(rList.R_49);
                        rGridViewItems.Add(rList.R_50);
                        rGridViewItems.Add(rList.R_51);
                        rGridViewItems.Add(rList.R_52);
                        rGridViewItems.Add(rList.R_53);
                        rGridViewItems.Add(rList.R_54);
                        rGridViewItems.Add(rList.R_55);
                        rGridViewItems.Add(rList.R_56);
                        rGridViewItems.Add(rList.R_57);
                        rGridViewItems.Add(rList.R_58);
                        rGridViewItems.Add(rList.R_59);
                        rGridViewItems.Add(rList.R_60);
                        rGridViewItems.Add(rList.R_61);
                        rGridViewItems.Add(rList.R_62);
                        rGridViewItems.Add(rList.R_63);
                        rGridViewItems.Add(rList.R_64);
                        rGridViewItems.Add(rList.R_65);
                        rGridViewItems.Add(rList.R_66);
                        rGridViewItems.Add(rList.R_67);
                        rGridViewItems.Add(rList.R_68);
                        rGridViewItems.Add(rList.R_69);
                        rGridViewItems.Add(rList.R_70);
                        rGridViewItems.Add(rList.R_71);
                        rGridViewItems.Add(rList.R_72);
                        rGridViewItems.Add(rList.R_73);
                        rGridViewItems.Add(rList.R_74);
                        rGridViewItems.Add(rList.R_75);
                        rGridViewItems.Add(rList.R_76);
                        rGridViewItems.Add(rList.R_77);
                        rGridViewItems.Add(rList.R_78);
                        rGridViewItems.Add(rList.R_79);
                        rGridViewItems.Add(rList.R_80);
                        rGridViewItems.Add(rList.R_81);
                        rGridViewItems.Add(rList.R_82);
                        rGridViewItems.Add(rList.R_83);
                        rGridViewItems.Add(rList.R_84);
                        rGridViewItems.Add(rList.R_85);
                        rGridViewItems.Add(rList.R_86);
                        rGridViewItems.Add(rList.R_87);
                        rGridViewItems.Add(rList.R_88);
                        rGridViewItems.Add(rList.R_89);
                        rGridViewItems.Add(rList.R_90);
                        rGridViewItems.Add(rList.R_91);
                        rGridViewItems.Add(rList.R_92);
                        rGridViewItems.Add(rList.R_93);
                        rGridViewItems.Add(rList.R_94);
                        rGridViewItems.Add(rList.R_95);
                        rGridViewItems.Add(rList.R_96);
                        rGridViewItems.Add(rList.R_97);
                        rGridViewItems.Add(rList.R_98);
                        rGridViewItems.Add(rList.R_99);
                    }

                    // The time format follows ShowAllDraw: 12-hour hours and minutes when it is
                    // off, and 24-hour time with seconds when it is on.
                    if(!Static_RuntimeVariable.Retailer_Data.ShowAllDraw)
                    {
                        _OldResultList[i].ShowResult(rList.Result, rList.DrawTime.ToString("hh:mm tt"), rList.Multiply, rGridViewItems);
                    }
                    else
                    {
                        _OldResultList[i].ShowResult(rList.Result, rList.DrawTime.ToString("HH:mm:ss"), rList.Multiply, rGridViewItems);
                    }
                }
                else
                {
                    // Blank panels get empty strings and a null grid list.
                    _OldResultList[i].ShowResult("", "", "", null);
                }
            }

            // The wheel shows the result and multiplier of entry 0, and only when at least one
            // result exists.
            if(_ResultWheel !=null  && Static_RuntimeVariable.Draw_Data.OldResultList.Count>0)
            {
                _ResultWheel.SetLastResult(Static_RuntimeVariable.Draw_Data.OldResultList[0].Result,Static_RuntimeVariable.Draw_Data.OldResultList[0].Multiply);
            }
        }
        #endregion

        #region "Event Handlers"

        /// <summary>
        /// Event_OnResultSpinCompleted
        /// </summary>
        public override void Event_OnResultSpinCompleted()
        {
            // After the spin ends, input is unlocked and the balance is taken from Result_Data,
            // cast to decimal, before the next draw is loaded.
            Static_RuntimeVariable.LockUserInput = false;
            Static_RuntimeVariable.Retailer_Data.Balance = (decimal)Static_RuntimeVariable.Result_Data.Balance;
            _HealthBar.RefreshBalance(0);
            // HideResultWindow waits 2 seconds, hides the matrix and starts
            // GetDrawtimeDetails(false), which loads the next draw and, for G100D, clears the
            // board.
            StartCoroutine(HideResultWindow());
            
        }

        IEnumerator HideResultWindow()
        {
            //Disable the result after 2 seconds
            yield return new WaitForSeconds(2);
            if (MatrixResultWindow != null)
            {
                MatrixResultWindow.gameObject.SetActive(false);
            }
            // The next draw is requested only after the matrix has been hidden.
            StartCoroutine(GetDrawtimeDetails(false));
        }

        /// <summary>
        /// Event_OnPreSpinCompleted
        /// </summary>
        public override void Event_OnPreSpinCompleted()
        {
            // Hands the hundred R_ values of Result_Data to the matrix window for G100D, or the
            // result and jackpot multiplier to the wheel for the other games.
            if (MatrixResultWindow != null)
            {
                // This return leaves the whole method. When a matrix window exists and R_00 is
                // empty, the wheel assignment below is skipped as well, even for non-G100D games.
                if (Static_RuntimeVariable.Result_Data == null || string.IsNullOrEmpty(Static_RuntimeVariable.Result_Data.R_00))
                {
                    return;
                }
                var _ResultList = Static_RuntimeVariable.Result_Data;
                List<string> results = new List<string>();
                if(Static_RuntimeVariable.SelectedGameType == Static.GameType.G100D)
                {
                    results.Add(_ResultList.R_00);
                    results.Add(_ResultList.R_01);
                    results.Add(_ResultList.R_02);
                    results.Add(_ResultList.R_03);
                    results.Add(_ResultList.R_04);
                    results.Add(_ResultList.R_05);
                    results.Add(_ResultList.R_06);
                    results.Add(_ResultList.R_07);
                    results.Add(_ResultList.R_08);
                    results.Add(_ResultList.R_09);
                    results.Add(_ResultList.R_10);
                    results.Add(_ResultList.R_11);
                    results.Add(_ResultList.R_12);
                    results.Add(_ResultList.R_13);
                    results.Add(_ResultList.R_14);
                    results.Add(_ResultList.R_15);
                    results.Add(_ResultList.R_16);
                    results.Add(_ResultList.R_17);
                    results.Add(_ResultList.R_18);
                    results.Add(_ResultList.R_19);
                    results.Add(_ResultList.R_20);
                    results.Add(_ResultList.R_21);
                    results.Add(_ResultList.R_22);
                    results.Add(_ResultList.R_23);
                    results.Add(_ResultList.R_24);
                    results.Add(_ResultList.R_25);
                    results.Add(_ResultList.R_26);
                    results.Add(_ResultList.R_27);
                    results.Add(_ResultList.R_28);
                    results.Add(_ResultList.R_29);
                    results.Add(_ResultList.R_30);
                    results.Add(_ResultList.R_31);
                    results.Add(_ResultList.R_32);
                    results.Add(_ResultList.R_33);
                    results.Add(_ResultList.R_34);
                    results.Add(_ResultList.R_35);
                    results.Add(_ResultList.R_36);
                    results.Add(_ResultList.R_37);
                    results.Add(_ResultList.R_38);
                    results.Add(_ResultList.R_39);
                    results.Add(_ResultList.R_40);
                    results.Add(_ResultList.R_41);
                    results.Add(_ResultList.R_42);
                    results.Add(_ResultList.R_43);
                    results.Add(_ResultList.R_44);
                    results.Add(_ResultList.R_45);
                    results.Add(_ResultList.R_46);
                    results.Add(_ResultList.R_47);
                    results.Add(_ResultList.R_48);
                    results.Add(_ResultList.R_49);
                    results.Add(_ResultList.R_50);
                    results.Add(_ResultList.R_51);
                    results.Add(_ResultList.R_52);
                    results.Add(_ResultList.R_53);
                    results.Add(_ResultList.R_54);
                    results.Add(_ResultList.R_55);
                    results.Add(_ResultList.R_56);
                    results.Add(_ResultList.R_57);
                    results.Add(_ResultList.R_58);
                    results.Add(_ResultList.R_59);
                    results.Add(_ResultList.R_60);
                    results.Add(_ResultList.R_61);
                    results.Add(_ResultList.R_62);
                    results.Add(_ResultList.R_63);
                    results.Add(_ResultList.R_64);
                    results.Add(_ResultList.R_65);
                    results.Add(_ResultList.R_66);
                    results.Add(_ResultList.R_67);
                    results.Add(_ResultList.R_68);
                    results.Add(_ResultList.R_69);
                    results.Add(_ResultList.R_70);
                    results.Add(_ResultList.R_71);
                    results.Add(_ResultList.R_72);
                    results.Add(_ResultList.R_73);
                    results.Add(_ResultList.R_74);
                    results.Add(_ResultList.R_75);
                    results.Add(_ResultList.R_76);
                    results.Add(_ResultList.R_77);
                    results.Add(_ResultList.R_78);
                    results.Add(_ResultList.R_79);
                    results.Add(_ResultList.R_80);
                    results.Add(_ResultList.R_81);
                    results.Add(_ResultList.R_82);
                    results.Add(_ResultList.R_83);
                    results.Add(_ResultList.R_84);
                    results.Add(_ResultList.R_85);
                    results.Add(_ResultList.R_86);
                    results.Add(_ResultList.R_87);
                    results.Add(_ResultList.R_88);
                    results.Add(_ResultList.R_89);
                    results.Add(_ResultList.R_90);
                    results.Add(_ResultList.R_91);
                    results.Add(_ResultList.R_92);
                    results.Add(_ResultList.R_93);
                    results.Add(_ResultList.R_94);
                    results.Add(_ResultList.R_95);
                    results.Add(_ResultList.R_96);
                    results.Add(_ResultList.R_97);
                    results.Add(_ResultList.R_98);
                    results.Add(_ResultList.R_99);
                }
                // For non-G100D games the matrix receives an empty list.
                MatrixResultWindow.results = results;
            }

            if (Static_RuntimeVariable.SelectedGameType != Static.GameType.G100D)
            {
                if (Static_RuntimeVariable.Result_Data == null || string.IsNullOrEmpty(Static_RuntimeVariable.Result_Data.Result))
                {
                    return;
                }
                _ResultWheel.Result = Static_RuntimeVariable.Result_Data.Result;
                _ResultWheel.Multiply = Static_RuntimeVariable.Result_Data.JackpotMultiply;
            }
        }

        /// <summary>
        /// Event_OnNoResultFoundError
        /// </summary>
        public override void Event_OnNoResultFoundError()
        {
            // Raised when no result arrives; it shows the ticket-post error text with a Reload
            // action and the Server category.
            _ErrorDialog.ShowError
            (
                Static_FixedVariable.Message_TicketPostError,
                Static_FixedVariable.Message_TicketPostError,
                ErrorSeverity.Warning,
                "Reload",
                ErrorCategory.Server,
                allowShow: false
            );
        }

        /// <summary>
        /// Event_OnTimer_LastChance
        /// </summary>
        public override void Event_OnTimer_LastChance()
        {
        }

        /// <summary>
        /// Event_OnTimer_NoMoreBet
        /// </summary>
        public override void Event_OnTimer_NoMoreBet()
        {
            //Run the bet if AutoBet is true , after that localte the lockuser input.
            if (Static_RuntimeVariable.Retailer_Data.AutoBet)
            {
                // NoMoreBet closes the betting window. With AutoBet and anything placed, the board
                // is sent through ButtonClick_Bet, which still runs all its checks. This call has
                // to come before LockUserInput is set, because ButtonClick_Bet returns at once
                // while input is locked.
                if (Static_RuntimeVariable.G100D.CardList.Where(x => x.Point > 0).Sum(s => s.FinalQnty) > 0)
                {
                    ButtonClick_Bet();
                }
            }
            else
            {
                //if card list is not empty and game type is G100D, clear it out.
                if (Static_RuntimeVariable.G100D.CardList.Where(x => x.Point > 0).Sum(s => s.FinalQnty) > 0 
                                            && Static_RuntimeVariable.SelectedGameType==GameType.G100D)
                {
                    // Without AutoBet, a G100D board with unsent values is cleared before the lock
                    // is set.
                    BoardClear();
                }
            }

            // From here until Event_OnResultSpinCompleted, the user actions that check
            // LockUserInput do nothing.
            Static_RuntimeVariable.LockUserInput = true;
        }

        /// <summary>
        /// Event_OnTimer_CollectResult
        /// </summary>
        public override void Event_OnTimer_CollectResult()
        {
            // No result is requested while Draw_Data has GameID 0. Result_Data is nulled first, so
            // Event_OnTimer_CollectResultSecond can tell whether this fetch succeeded and try
            // again.
            if (Static_RuntimeVariable.Draw_Data.GameID != 0)
            {
                Static_RuntimeVariable.Result_Data = null;
                StartCoroutine(GetCurrentResult());
            }
        }

        /// <summary>
        /// Event_OnTimer_CollectResultSecond
        /// </summary>
        /// <returns></returns>
        public override void Event_OnTimer_CollectResultSecond()
        {
            // A second attempt is made only when the first fetch left no result or an empty
            // Result.
            if (Static_RuntimeVariable.Result_Data == null || string.IsNullOrEmpty(Static_RuntimeVariable.Result_Data.Result))
            {
                StartCoroutine(GetCurrentResult());
            }
        }

        /// <summary>
        /// GetCurrentResult
        /// </summary>
        /// <returns></returns>
        IEnumerator GetCurrentResult()
        {
            // Same GET-with-JSON-body pattern as GetDrawtimeDetails; the body is Common_Request,
            // whose GameID was set from the latest draw details.
            var jsonData = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));

            string serviceURL = Static_ServiceVariable.ServiceURL_GetResult;

            // on invalid selection it will throw exception
            using (UnityWebRequest www = UnityWebRequest.Get(serviceURL))
            {
                // Force patch to accept for accepting cert
                www.certificateHandler = new AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
                www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
                www.downloadHandler = new DownloadHandlerBuffer();
                www.uploadHandler = new UploadHandlerRaw(jsonData);
                www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
                yield return www.SendWebRequest();

                if (www.error == null)
                {
                    //GOT RESPONSE
                    //Get the Response Message
                    var response = JsonConvert.DeserializeObject<Models.GetResult_Response>(www.downloadHandler.text);

                    //If status is true the player can continue to play the game, otherwise step back to the login page
                    if (response.Status)
                    {
                        // A successful result is stored for Event_OnPreSpinCompleted and
                        // Event_OnResultSpinCompleted to read.
                        Static_RuntimeVariable.Result_Data = response;
                    }
                    else
                    {
                        // A reply with Status false empties the stored result through
                        // Result_Data_clear.
                        Static_RuntimeVariable.Result_Data_clear();
                    }

                }
                else
                {
                    //GOT ERROR
                    //Show the alert-message with the reason 
                    if (www.isNetworkError)
                    {

                        _ErrorDialog.ShowError
                            (
                                Static_FixedVariable.Error_Code_NetworkIssue,
                                Static_Function.TruncateLongString(www.error, 100),
                                ErrorSeverity.Danger,
                                "Login",
                                ErrorCategory.Ethernet,
                                allowShow: false
                            );
                    }
                    else
                    {
                        _ErrorDialog.ShowError
                            (
                            Static_FixedVariable.Message_TicketPostError,
                            Static_Function.TruncateLongString(www.error, 100),
                                ErrorSeverity.Warning,
                                "Reload",
                                ErrorCategory.Server,
                                allowShow: false
                            );
                    }
                }
            }
        }

        /// <summary>
        /// Event_OnTimer_StartSpin
        /// </summary>
        public override void Event_OnTimer_StartSpin()
        {
            //Show matrix result window
            //ALSO STARTS MATRIX RESULT 
            if (MatrixResultWindow != null)
            {
                // The matrix window is shown and started with StartMatrix_Random; its actual
                // values are supplied later by Event_OnPreSpinCompleted.
                MatrixResultWindow.gameObject.SetActive(true);
                MatrixResultWindow.StartMatrix_Random();
            }

            //Start wheel spin
            if(_ResultWheel!=null)
            {
                _ResultWheel.StartSpin();
            }

            if (ResultDrawTime != null)
            {
                // The label uses the 12-hour hours and minutes of the current draw's DrawTime.
                ResultDrawTime.text = Static_RuntimeVariable.Draw_Data.DrawTime.ToString("hh:mm tt");
            }
        }

        /// <summary>
        /// Event_OnTimer_StartNextDraw
        /// </summary>
        public override void Event_OnTimer_StartNextDraw()
        {
        }
        #endregion

        #region "Menu Buttons"

        /// <summary>
        /// OnSystemError_Handler
        /// </summary>
        /// <param name="errorCategory"></param>
        public void OnSystemError_Handler(ErrorCategory errorCategory)
        {
            // Ethernet and Server go back to the login scene, Danger reloads the current scene,
            // and the other categories only close the dialog. CloseError after the switch still
            // runs, because SceneManager.LoadScene completes on the next frame.
            switch (errorCategory)
            {
                case ErrorCategory.Ethernet:
                    SceneManager.LoadScene(Static_FixedVariable.SceneName_Login);
                    break;
                case ErrorCategory.Server:
                    SceneManager.LoadScene(Static_FixedVariable.SceneName_Login);
                    break;
                case ErrorCategory.Danger:
                    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                    break;
                case ErrorCategory.Warning:
                    //Don't reload the scene
                    break;
                case ErrorCategory.Printer:
                    //Don't reload the scene , this popup will not be visible.
                    break;
                case ErrorCategory.Password:
                    //Don't reload the scene , this popup will not be visible.
                    break;
                case ErrorCategory.Update:
                    //Don't reload the scene , this popup will not be visible.
                    break;
                case ErrorCategory.Gift:
                    //Don't reload the scene , this popup will not be visible.
                    break;
                case ErrorCategory.Settings:
                    //Don't reload the scene , this popup will not be visible.
                    break;
                default:
                    break;
            }

            //CLOSE THE POPUP BEFORE RELOADING THE SCENE
            _ErrorDialog.CloseError();
        }
        
        /// <summary>
        /// Ticket button click
        /// </summary>
        public void ToolsBtnClick_Ticket()
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }
            SceneManager.LoadScene(Static_FixedVariable.SceneName_TicketDetails);
        }

        /// <summary>
        /// Settings button click
        /// </summary>
        public void ToolsBtnClick_Settings()
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }
            SceneManager.LoadScene(Static_FixedVariable.SceneName_Settings);
        }

        /// <summary>
        /// Log button click
        /// </summary>
        public void ToolsBtnClick_Log()
        {
            // Log, and Reports below, load the same ticket details scene as the Ticket button.
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }
            SceneManager.LoadScene(Static_FixedVariable.SceneName_TicketDetails);
        }
        
        /// <summary>
        /// Password button click
        /// </summary>
        public void ToolsBtnClick_Password()
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }
            SceneManager.LoadScene(Static_FixedVariable.scene_Password);
        }

        /// <summary>
        /// Reports button click
        /// </summary>
        public void ToolsBtnClick_Reports()
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }
            SceneManager.LoadScene(Static_FixedVariable.SceneName_TicketDetails);
        }

        /// <summary>
        /// Claim button click
        /// </summary>
        public void ToolsBtnClick_Claim()
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }

            if (_claimWindow != null)
            {
                // Claim mode shows the claim button and hides the cancel button on the shared
                // claim window.
                _claimWindow.ClaimButton.gameObject.SetActive(true);
            }
            if (_claimWindow != null)
            {
                _claimWindow.CancelButton.gameObject.SetActive(false);
            }

            _claimWindow._PopupMessageBox.txtMessage.text = string.Empty;

            int TicketID = 0;
            // Barcode key characters are removed after upper-casing, and the rest is trimmed and
            // parsed. A scanned value framed by the key gives its number, while empty or
            // non-numeric text gives 0.
            int.TryParse(_txtTicketNo.text.ToUpper().Replace(Static_Keyboard.Key_Barcode.ToString(), string.Empty).Trim(), out TicketID);

            // With no ticket number the window only opens for manual entry. With a number it is
            // opened, filled in and claimed at once, and the ticket field is emptied.
            if (TicketID == 0)
            {
                if (_claimWindow != null)
                {
                    _claimWindow.ToggleWindow(true);
                }
            }
            else
            {
                if (_claimWindow != null)
                {
                    _claimWindow.ToggleWindow(true);
                }

                _claimWindow._BarcodeField.text = TicketID.ToString();
                _claimWindow.ClaimProcess();
                _txtTicketNo.text = string.Empty;
            }
        }

        /// <summary>
        /// Cancel button click
        /// </summary>
        public void ToolsBtnClick_Cancel()
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }

            if (_claimWindow != null)
            {
                // Cancel mode is the reverse: cancel button shown and claim button hidden, with
                // the same parsing, and CancelProcess runs when a number is present.
                _claimWindow.ClaimButton.gameObject.SetActive(false);
            }
            if (_claimWindow != null)
            {
                _claimWindow.CancelButton.gameObject.SetActive(true);
            }

            _claimWindow._PopupMessageBox.txtMessage.text = string.Empty;

            int TicketID = 0;
            int.TryParse(_txtTicketNo.text.ToUpper().Replace(Static_Keyboard.Key_Barcode.ToString(), string.Empty).Trim(), out TicketID);

            if (TicketID == 0)
            {
                if (_claimWindow != null)
                {
                    _claimWindow.ToggleWindow(true);
                }
            }
            else
            {
                //Send for cancel
                if (_claimWindow != null)
                {
                    _claimWindow.ToggleWindow(true);
                }

                _claimWindow._BarcodeField.text = TicketID.ToString();
                _claimWindow.CancelProcess();
                _txtTicketNo.text = string.Empty;
            }
        }

        /// <summary>
        /// Advance button click
        /// </summary>
        public void ButtonClick_Advance()
        {
            // The Advance button toggles the panel. If the panel is already active it is reset
            // through ResetAdvance; otherwise it is activated and its data refreshed.
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }

            if (advanceController == null) return;

            if (advanceController.gameObject.activeInHierarchy)
            {
                advanceController.ResetAdvance();
            }
            else
            {
                advanceController.gameObject.SetActive(true);
                advanceController.RefreshData();
            }
        }

        /// <summary>
        /// Copy the activate board value to different chanceID
        /// </summary>
        public void CopyBoardToFamily(string Item, int chanceID, int value)
        {
            // Does nothing unless family mode is on. The last two characters of Item pick the
            // family, so "0537" gives "37", and every board cell whose Item ends in a family
            // member is set to value, replacing its old value.
            if(!checkFamily.isOn)
            {
                return;
            }
            var FamilyList = Static_Function.FindFamilyItem(Item.Substring(Item.Length-2,2));

            // Each cell's suffix is cut at Item.Length - 2 of the edited Item, so this expects
            // every cell Item to have the same length as Item.
            _PlaceItemList
                    .Where(
                        x => FamilyList.Contains(x.Item.Substring(Item.Length - 2, 2))
                        ).ToList()
                    .ForEach(a => { a.SetQuantity(value); });

            //Recalculate the totals
            StoreBoardData();

            UpdateTotalText();
        }
        #endregion

        #region "Navigation Buttons"
        public void NavigateToGame()
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }
            // The scene is chosen from the numeric value of SelectedGameType.
            SceneManager.LoadScene(Static.Static_FixedVariable.SceneNameByGameTypeID((int)Static_RuntimeVariable.SelectedGameType));
        }

        public void NavigateToResult()
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }
            SceneManager.LoadScene(Static_FixedVariable.scene_Results);
        }

        public void NavigateToReport()
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }
            SceneManager.LoadScene(Static_FixedVariable.scene_Reports);
        }

        public void NavigateToHistory()
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }
            SceneManager.LoadScene(Static_FixedVariable.scene_History);
        }

        public void ReprintLastTicket()
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }

            //Load Ticket Info
            var TicketID = Static_RuntimeVariable.G100D.LastTicketID;

            // A LastTicketID of 0 is treated as no ticket to reprint.
            if(TicketID==0)
            {
                return;
            }

            // Reprinting takes two requests, ticket info by ID and then the ticket's details,
            // before anything is printed.
            StartCoroutine(TicketInfoForReprint(TicketID));
        }

        /// <summary>
        /// TicketInfoForReprint
        /// </summary>
        /// <returns></returns>
        IEnumerator TicketInfoForReprint(int TicketID)
        {
            var jsonData = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
            // The ticket ID is formatted into the URL, and the body again carries Common_Request.
            string serviceURL = String.Format(Static_ServiceVariable.ServiceURL_RetailerTicketInfoByID, TicketID.ToString());
            
            // on invalid selection it will throw exception
            using (UnityWebRequest www = UnityWebRequest.Get(serviceURL))
            {
                // Force patch to accept for accepting cert
                www.certificateHandler = new AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
                www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
                www.downloadHandler = new DownloadHandlerBuffer();
                www.uploadHandler = new UploadHandlerRaw(jsonData);
                www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
                yield return www.SendWebRequest();

                if (www.error == null)
                {
                    //GOT RESPONSE
                    //Get the Response Message
                    var TicketData = JsonConvert.DeserializeObject<Models.RetailerTicketList_Response>(www.downloadHandler.text);
                    // A reply with Status false ends the reprint without any message.
                    if(!TicketData.Status)
                    {
                        yield break;
                    }
                    //Get Detail data
                    StartCoroutine(DetailsTicketForReprint(TicketData));
                }
                else
                {
                    //GOT ERROR
                    //Show the alert-message with the reason 
                    if (www.isNetworkError)
                    {
                        _ErrorDialog.ShowError
                            (
                                Static_FixedVariable.Error_Code_NetworkIssue,
                                Static_Function.TruncateLongString(www.error, 100),
                                ErrorSeverity.Danger,
                                "Login",
                                ErrorCategory.Ethernet,
                                allowShow: false
                            );
                    }
                    else
                    {
                        _ErrorDialog.ShowError
                            (
                                Static_FixedVariable.Message_TicketDetailsError,
                                Static_Function.TruncateLongString(www.error, 100),
                                ErrorSeverity.Warning,
                                "Reload",
                                ErrorCategory.Server,
                                allowShow: false
                            );
                    }
                }
            }
        }

        /// <summary>
        /// DetailsTicketForReprint
        /// </summary>
        /// <returns></returns>
        IEnumerator DetailsTicketForReprint(Models.RetailerTicketList_Response TicketData)
        {
            var jsonData = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
            // Only the first entry of the info reply's datalist is used, both for the details URL
            // and for the printed header.
            string serviceURL = String.Format(Static_ServiceVariable.ServiceURL_RetailerTicketDetails, TicketData.datalist[0].TicketID.ToString());

            // on invalid selection it will throw exception
            using (UnityWebRequest www = UnityWebRequest.Get(serviceURL))
            {
                // Force patch to accept for accepting cert
                www.certificateHandler = new AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
                www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
                www.downloadHandler = new DownloadHandlerBuffer();
                www.uploadHandler = new UploadHandlerRaw(jsonData);
                www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
                yield return www.SendWebRequest();

                if (www.error == null)
                {
                    //GOT RESPONSE
                    //Get the Response Message
                    var ReturnData = JsonConvert.DeserializeObject<Models.RetailerTicketDetails_Response>(www.downloadHandler.text);
                    if(!ReturnData.Status)
                    {
                        yield break;
                    }

                    // Detail rows are converted to TicketDetails with decimal Qnty and Point, so
                    // the same PrintTicket call as for a new bet can be used; ChanceID is left at
                    // its default.
                    List<Models.TicketPost_Request.TicketDetails> Detail = ReturnData.datalist
                        .Select(x => new Models.TicketPost_Request.TicketDetails()
                        {
                            Item = x.Item,
                            Qnty = Convert.ToDecimal(x.Qnty),
                            Point = Convert.ToDecimal(x.Point),
                        }).ToList();

                    bool IsHorsePrint = true;
                    if (Static_RuntimeVariable.SelectedGameType == GameType.LCHorse)
                    {
                        Detail.ForEach(x => { x.Item = x.Item + "-" + Static_Function.GetHorseNameByResult(x.Item); });
                        IsHorsePrint = false;
                    }

                    //Print ticket
                    if (printController != null)
                    {
                        // The header, sale amount and ticket ID come from the stored ticket rather
                        // than Draw_Data, and true is passed where PostBetDetails passes false.
                        printController.PrintTicket(TicketData.datalist[0].GameName, TicketData.datalist[0].GameID,TicketData.datalist[0].DrawTime,
                                    TicketData.datalist[0].TicketTime, TicketData.datalist[0].SalePoint, Detail,
                                    TicketData.datalist[0].TicketID.ToString(), true, IsHorsePrint);
                    }
                }
                else
                {
                    //GOT ERROR
                    //Show the alert-message with the reason 
                    if (www.isNetworkError)
                    {
                        _ErrorDialog.ShowError
                            (
                                Static_FixedVariable.Error_Code_NetworkIssue,
                                Static_Function.TruncateLongString(www.error, 100),
                                ErrorSeverity.Danger,
                                "Login",
                                ErrorCategory.Ethernet,
                                allowShow: false
                                );
                    }
                    else
                    {
                        _ErrorDialog.ShowError
                            (
                                Static_FixedVariable.Message_TicketDetailsError,
                                Static_Function.TruncateLongString(www.error, 100),
                                ErrorSeverity.Warning,
                                "Reload",
                                ErrorCategory.Server,
                                allowShow: false
                            );
                    }
                }
            }
        }


        #endregion

        #region "Logout"

        /// <summary>
        /// Logout is asynchronous: the scene changes only after the server replies.
        /// </summary>
        public void BackToLoginScene()
        {
            StartCoroutine(RetailerLogOut());
        }

        IEnumerator RetailerLogOut()
        {
            var jsonData = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
            string serviceURL = Static_ServiceVariable.ServiceURL_RetailerLogout;

            // on invalid selection it will throw exception
            using (UnityWebRequest www = UnityWebRequest.Get(serviceURL))
            {
                // Force patch to accept for accepting cert
                www.certificateHandler = new AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
                www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
                www.downloadHandler = new DownloadHandlerBuffer();
                www.uploadHandler = new UploadHandlerRaw(jsonData);
                www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
                yield return www.SendWebRequest();

                if (www.error == null)
                {
                    //GOT RESPONSE
                    //Get the Response Message
                    var response = JsonConvert.DeserializeObject<Models.ResponseBase>(www.downloadHandler.text);

                    //Clean the player object and the authentication token
                    Static_RuntimeVariable.Retailer_Data_clear();

                    // Any reply without a transport error clears the retailer data and auth token
                    // locally and opens the login scene. On a transport error the scene stays and
                    // only a log line is written.
                    Static_RuntimeVariable.Common_Request.AuthToken = string.Empty;

                    SceneManager.LoadScene(Static_FixedVariable.SceneName_Login);
                }
                else
                {
                    //Cant load , some error ocurred.                    
                    Debug.Log("Unable to load login. Reason" + www.error);
                }
            }
        }
        #endregion

        #region "Toggle Selector"

        /// <summary>
        /// ToggleCountChanged
        /// </summary>
        public void ToggleCountChanged()
        {
            //Copy The Current Card
            List<G100D_Preserve.PlacedData> tempList = Static_RuntimeVariable.G100D.CardList.Where(x => x.ChanceID == Static_RuntimeVariable.G100D.ActiveSeriesCnR).ToList();
            // The active series entries are snapshotted into TempCopyList before the selection is
            // compared, because copyBoardToAnotherBoard(true) copies from that snapshot.
            Static_RuntimeVariable.G100D.TempCopyList = tempList;

            // Fewer selected series than last time means a deselection: entries of every series
            // that dropped out are removed from CardList, and the board is reloaded from what
            // remains. Otherwise the snapshot is copied into every selected series, replacing
            // their entries. For example, with series 3 active and series 7 added, series 7 gets
            // the series 3 values under its own Item prefix.
            if(Static_RuntimeVariable.G100D.SelectedSeriesCnR.Count<Static_RuntimeVariable.G100D.LastSelectedSeriesCnR.Count)
            {
                //for Deselected, find the diff of list in deselect , and rearrange the card list.
                var Deselected = Static_RuntimeVariable.G100D.LastSelectedSeriesCnR.Where(item => !Static_RuntimeVariable.G100D.SelectedSeriesCnR.Contains(item));

                //Remove the deselected group from the cards
                Static_RuntimeVariable.G100D.CardList.RemoveAll(x => Deselected.Contains(x.ChanceID));

                //Update Card to support the restore 
                //Rehydrate the text box value
                LoadPlacedDataFromStore();
            }
            else
            {
                //Copy the activate board value to the selected card toggles.
                copyBoardToAnotherBoard(true);
            }

            //Recalculate the totals
            UpdateTotalText();
        }

        /// <summary>
        /// TogglePageChanged
        /// </summary>
        public void TogglePageChanged()
        {
            //Rename the values to row and col
            foreach (var item in SelectedSeries
                .Where(x => x.toggleType == SeriesSelector.SeriesToggleType.Row)
                .ToList())
            {
                // Row selector labels show the range of Items they cover, built from ActiveSeriesC
                // and the selector's SeriesIndex: ActiveSeriesC 2 and SeriesIndex 3 give
                // "2300-2399".
                item.GetComponentInChildren<Button>().GetComponentInChildren<Text>().text = Static_RuntimeVariable.G100D.ActiveSeriesC.ToString() + item.SeriesIndex.ToString()+"00"
                                                                                            + "-"
                                                                                            + Static_RuntimeVariable.G100D.ActiveSeriesC.ToString() + item.SeriesIndex.ToString() + "99";
            }

            //Change background image
            if(BoardBgColor!=null)
            {
                BoardBgColor.color = ColorArrayBgColor[Static_RuntimeVariable.G100D.ActiveSeriesR];
            }

            // After a page change the old results are refreshed, then BoardModify relabels the
            // cells, then their values are reloaded from CardList. The reload has to follow
            // BoardModify, because it matches on the Item and ChanceType that BoardModify sets.
            RefreshOldResultList(false);

            //Update text boxes
            BoardModify();

            //Rehydrate the text box value
            LoadPlacedDataFromStore();

            // The game keyboard's position is reset and focus moves to the first cell, so entry
            // starts at the top of the new page.
            var keyboard = FindObjectOfType<GameKeyboardController>();
            if (keyboard != null)
            {
                keyboard.ResetCurrentPosition();
            }
            _PlaceItemList.First().FocusText();
        }


        /// <summary>
        /// Refill the board from the stored card list
        /// </summary>
        private void LoadPlacedDataFromStore()
        {
            // Rebuilds cell values from CardList. Every cell is zeroed with SetQuantityExclMin,
            // then each stored entry finds its cell by Item and ChanceType. G100D uses only the
            // active series entries; the other games use all entries.
            if (Static_RuntimeVariable.SelectedGameType == Static.GameType.G100D)
            {
                var TempList = Static_RuntimeVariable.G100D.CardList.Where(x => x.ChanceID == Static_RuntimeVariable.G100D.ActiveSeriesCnR).ToList();

                //Reset all values
                _PlaceItemList.ForEach(x => { x.SetQuantityExclMin(0); });

                //Refill the data
                foreach (var item in TempList)
                {
                    // The FirstOrDefault result is used without a null check, so every entry taken
                    // from CardList needs a matching cell; for the active series, BoardModify's
                    // Item naming provides it.
                    _PlaceItemList
                        .Where(x => x.Item == item.Item && x.ChanceType == item.ChanceID)
                        .FirstOrDefault()
                        .SetQuantityExclMin(item.Point);
                }
            }
            else
            {
                var TempList = Static_RuntimeVariable.G100D.CardList.ToList();

                //Reset all values
                _PlaceItemList.ForEach(x => { x.SetQuantityExclMin(0); });

                //Refill the data
                foreach (var item in TempList)
                {
                    _PlaceItemList
                        .Where(x => x.Item == item.Item && x.ChanceType == item.ChanceID)
                        .FirstOrDefault()
                        .SetQuantityExclMin(item.Point);
                }
            }
        }
        #endregion

        #region "Update Specific Text Boxes"
        /// <summary>
        /// Update quantity texbox.
        /// </summary>
        private void BoardModify()
        {
            // Gives the cells with Index 0-99 their Item and ChanceType for the current game.
            // Cells are found by Index, so the list must contain each Index used here.
            if (Static_RuntimeVariable.SelectedGameType == Static.GameType.G100D)
            {
                for (var i = 0; i < 100; i++)
                {
                    var TempSelectedToggle = _PlaceItemList.Where(x => x.Index == i).FirstOrDefault();
                    // G100D Items join the active series and the cell Index as two digits each, so
                    // series 12 and Index 5 give "1205", and ChanceType becomes 12.
                    var Item = Static_RuntimeVariable.G100D.ActiveSeriesCnR.ToString("D2") + i.ToString("D2");
                    TempSelectedToggle.Item = Item;
                    TempSelectedToggle.ChanceType = Static_RuntimeVariable.G100D.ActiveSeriesCnR;
                    TempSelectedToggle.RefreshText();
                }

                //Clear RowColumn fields
                var rowColKeyboardHandlers = FindObjectsOfType<CardsKeyboardHandler>().Where(x => x.IsRowOrCol).ToList();
                // Typed row and column header values are emptied without notify, so numbers typed
                // on the previous page are not applied again.
                if (rowColKeyboardHandlers != null)
                {
                    foreach (var item in rowColKeyboardHandlers)
                    {
                        item.GetComponentInChildren<InputField>().SetTextWithoutNotify(String.Empty);
                    }
                }
            }
            if(Static_RuntimeVariable.SelectedGameType==GameType.Andar_Bahar)
            {
                for (var i = 0; i < 100; i++)
                {
                    var TempSelectedToggle = _PlaceItemList.Where(x => x.Index == i).FirstOrDefault();
                    var Item = i.ToString("D2");
                    TempSelectedToggle.Item = Item;
                    // Andar_Bahar cells use the two-digit Index as Item and a fixed ChanceType of
                    // 3, matching what StoreBoardData writes for that game.
                    TempSelectedToggle.ChanceType = 3;
                    TempSelectedToggle.RefreshText();
                }
            }
            // Spin_to_Win uses only the cells with Index 0-9, with the plain Index as Item and
            // ChanceType 1.
            if (Static_RuntimeVariable.SelectedGameType == GameType.Spin_to_Win)
            {
                for (var i = 0; i < 10; i++)
                {
                    var TempSelectedToggle = _PlaceItemList.Where(x => x.Index == i).FirstOrDefault();
                    var Item = i.ToString();

                    TempSelectedToggle.Item = Item;
                    TempSelectedToggle.ChanceType = 1;
                    TempSelectedToggle.RefreshText();
                }
            }

        }
        #endregion

        #region ToggleCount

        /// <summary>
        /// copyBoardToAnotherBoard 
        /// </summary>
        public void copyBoardToAnotherBoard(bool fromPrevSource = false)
        {
            // Fills every selected series in CardList with a copy of one source, removing that
            // series' previous entries first so no duplicates build up.
            if(fromPrevSource)
            {
                //ForPrevSource
                var Source = Static_RuntimeVariable.G100D.TempCopyList;

                // The source is the TempCopyList snapshot. Each copy keeps the last two characters
                // of the source Item under the new series prefix, so "0512" copied to series 17
                // becomes "1712", with Point and FinalQnty unchanged.
                foreach (var selectedSeries in Static_RuntimeVariable.G100D.SelectedSeriesCnR)
                {
                    Static_RuntimeVariable.G100D.CardList.RemoveAll(x => x.ChanceID == selectedSeries);
                    Static_RuntimeVariable.G100D.CardList.AddRange(
                        Source.Select(d => new G100D_Preserve.PlacedData()
                        {
                            ChanceID = selectedSeries,
                            Item = selectedSeries.ToString("D2") + d.Item.Substring(d.Item.Length - 2),
                            Point = d.Point,
                            FinalQnty = d.FinalQnty,
                        }).ToList());
                }
            }
            else
            {
                //CURRENT DATA
                var Source = _PlaceItemList.Where(x=>x.Quantity>0).ToList();
                // The current-board source takes the cells that have a value, uses their Index as
                // the Item suffix and recomputes FinalQnty as Quantity times QntyMultiplier, so 4
                // with a multiplier of 3 gives 12.
                int multiply = Static_RuntimeVariable.G100D.QntyMultiplier;

                foreach (var selectedSeries in Static_RuntimeVariable.G100D.SelectedSeriesCnR)
                {
                    Static_RuntimeVariable.G100D.CardList.RemoveAll(x => x.ChanceID == selectedSeries);
                    Static_RuntimeVariable.G100D.CardList.AddRange(
                        Source.Select(d => new G100D_Preserve.PlacedData()
                        {
                            ChanceID = selectedSeries,
                            Item = selectedSeries.ToString("D2") + d.Index.ToString("D2"),
                            Point = d.Quantity,
                            FinalQnty = d.Quantity * multiply,
                        }).ToList());
                }
            }

            //UpdateCalculations
            UpdateTotalText();
        }

        /// <summary>
        /// Writes the board cells back into the shared CardList. Every cell with a value becomes
        /// one PlacedData, with Point set to the cell value and FinalQnty to that value times
        /// QntyMultiplier.
        /// </summary>
        public void StoreBoardData()
        {
            var TempList = _PlaceItemList.Where(x => x.Quantity > 0).ToList();

            if (Static_RuntimeVariable.SelectedGameType == Static.GameType.G100D)
            {
                int multiply = Static_RuntimeVariable.G100D.QntyMultiplier;
                // For G100D only the active series is replaced, so entries for other series pages
                // survive page switches. Series 4 with cell Index 9 at value 2 and a multiplier of
                // 5 becomes Item "0409", Point 2, FinalQnty 10.
                int activeSeries = Static_RuntimeVariable.G100D.ActiveSeriesCnR;

                //Remove Existing and Old Active Items and add that back.
                Static_RuntimeVariable.G100D.CardList.RemoveAll(x => x.ChanceID == activeSeries);
                Static_RuntimeVariable.G100D.CardList.AddRange(
                    TempList.Select(d => new G100D_Preserve.PlacedData()
                    {
                        ChanceID = activeSeries,
                        Item = activeSeries.ToString("D2") + d.Index.ToString("D2"),
                        Point = d.Quantity,
                        FinalQnty = d.Quantity * multiply,
                    }).ToList());

            }
            if (Static_RuntimeVariable.SelectedGameType == Static.GameType.Andar_Bahar)
            {
                int multiply = Static_RuntimeVariable.G100D.QntyMultiplier;
                // Andar_Bahar, Spin_to_Win and G220 replace the whole CardList with the board's
                // contents each time.
                Static_RuntimeVariable.G100D.CardList.Clear();
                Static_RuntimeVariable.G100D.CardList.AddRange(
                    TempList.Select(d => new G100D_Preserve.PlacedData()
                    {
                        ChanceID = 3,
                        Item = d.Index.ToString("D2"),
                        Point = d.Quantity,
                        FinalQnty = d.Quantity * multiply,
                    }).ToList());
            }
            if (Static_RuntimeVariable.SelectedGameType == Static.GameType.Spin_to_Win)
            {
                int multiply = Static_RuntimeVariable.G100D.QntyMultiplier;
                Static_RuntimeVariable.G100D.CardList.Clear();
                Static_RuntimeVariable.G100D.CardList.AddRange(
                    TempList.Select(d => new G100D_Preserve.PlacedData()
                    {
                        ChanceID = 1,
                        Item = d.Index.ToString(),
                        Point = d.Quantity,
                        FinalQnty = d.Quantity * multiply,
                    }).ToList());
            }

            // G220 keeps each cell's own ChanceType and Item instead of building them from Index.
            if (Static_RuntimeVariable.SelectedGameType == Static.GameType.G220)
            {
                int multiply = Static_RuntimeVariable.G100D.QntyMultiplier;
                Static_RuntimeVariable.G100D.CardList.Clear();
                Static_RuntimeVariable.G100D.CardList.AddRange(
                    TempList.Select(d => new G100D_Preserve.PlacedData()
                    {
                        ChanceID = d.ChanceType,
                        Item = d.Item,
                        Point = d.Quantity,
                        FinalQnty = d.Quantity * multiply,
                    }).ToList());
            }
        }
        #endregion

        #region "Barcode Handler"

        /// <summary>
        /// BarcodeInputValueChanged
        /// </summary>
        /// <param name="text"></param>
        public void BarcodeInputValueChanged(string text)
        {
            // Empty text makes text[0] throw, and the empty catch absorbs it.
            try
            {
                // Only a complete scan, starting and ending with the barcode key and longer than
                // two characters, opens the claim window; anything shorter is left in the field.
                if (char.ToUpper(text[0]) == char.ToUpper(Static_Keyboard.Key_Barcode)
                        && text.Length > 2
                            && char.ToUpper(text[text.Length - 1]) == char.ToUpper(Static_Keyboard.Key_Barcode))
                {
                    // ShowWindowWithTicketID receives the raw framed text, key characters
                    // included.
                    _claimWindow.ShowWindowWithTicketID(text);

                    //Clear the input field
                    _txtTicketNo.text = string.Empty;
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
