/*
 * Runs one betting board scene. It collects the quantities placed on PlayCards, checks them
 * against the balance and per-card limits, posts tickets and prints them, then plays out each
 * draw's result. Draw state passes through Static_RuntimeVariable. GetDrawtimeDetails fills
 * Draw_Data and starts the HealthBar timer, and GetCurrentResult or a manual-spin post fills
 * Result_Data. The GameEventHandler overrides read those to spin wheels and mark cards.
 * LockUserInput is the shared gate: NoMoreBet and ButtonClick_ManualSpin set it,
 * Event_OnResultSpinCompleted clears it, and HideResultWindow then reloads draw details for the
 * next round.
 */
using Assets.scripts.Common;
using Assets.scripts.Print;
using Static;
using Assets.scripts.Timer;
using Assets.scripts.Utility;
using Assets.scripts.Wheel;
using Models;
using Newtonsoft.Json;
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
    /// Overrides the timer and spin callbacks of GameEventHandler. The public ButtonClick_*,
    /// ToolsBtnClick_* and Navigate* methods are called from UI events. The ones that take a single
    /// string split it on '_', so the UI must pass values in that form, such as "5_2" or "r_3_2".
    /// </summary>
    public class GameController : GameEventHandler
    {

        #region Game UI Variables

        /// <summary>
        /// Every bet cell on this board. Totals, validation, random picks, repeat and result
        /// highlighting all read this list, so a PlayCards left out of it is ignored by betting.
        /// MarketRateChange still reaches such a card through FindObjectsOfType.
        /// </summary>
        [SerializeField]
        public List<PlayCards> _CardList;

        [SerializeField]
        public SpinWheel _ResultWheel;

        [SerializeField]
        public HealthBar _HealthBar;

        /// <summary>
        /// Filled in order by RefreshOldResultList. Slot i shows the i-th entry of
        /// Draw_Data.OldResultList, and slots beyond the end of that list are blanked.
        /// </summary>
        [SerializeField]
        public OldResultCard[] _OldResultList;

        [SerializeField]
        public popupScript _PopupMessageBox;

        [SerializeField]
        public popupScript _DrawClosedMsg;

        [SerializeField]
        public ErrorMessageBox _ErrorDialog;

        [SerializeField]
        public WinMsgBox _WinMsgBox;

        [SerializeField]
        public BallSphere _BallSphere;

        [SerializeField]
        public Text _TotalPlacedText;

        /// <summary>
        /// Optional. When it is not assigned, every tab-dependent filter in this class uses tab 0.
        /// </summary>
        [SerializeField]
        public TabController tabControl;

        [SerializeField]
        private Button BetButton;

        /// <summary>
        /// Looked up in Start rather than assigned in the Inspector. When no PrintHandler exists in
        /// the scene it stays null, and the ticket-post print calls are skipped.
        /// </summary>
        [HideInInspector]
        public PrintHandler printController;

        #endregion

        /// <summary>
        /// Local copy of the chip value. The card-filling methods read
        /// Static_RuntimeVariable.SelectedChip instead, and ChipChange writes both whenever the
        /// chip is reset.
        /// </summary>
        [HideInInspector]
        public int _SelectedChip = Static_RuntimeVariable.DefaultChip;
        /// <summary>
        /// Optional. Its checked state becomes the shared erase mode. It is unchecked on each new
        /// draw, after a ticket is posted and after a result is shown.
        /// </summary>
        public CheckButton _EraseButton;
        public Text txtRetailerName;
        public Text txtDrawTime;
        public Text txtdraw;
        public Text txtWinPoint;
        public GameObject _ResultWindow;
        [SerializeField]
        private Animator lightBulb;
        [SerializeField]
        public ClaimWindow _claimWindow;
        [SerializeField]
        public Animator _ResultStageAnimator;

        [SerializeField]
        private RoulettePreview LastResultPreview;

        [SerializeField]
        private HorseRace HorseRaceWindow;

        [SerializeField]
        private AdvanceController advanceController;

        [SerializeField]
        public Animator _IndicatorAnimation;

        /// <summary>
        /// When true, the scene starts no countdown and posts to the manual-spin service. It takes
        /// its result from that post's reply rather than from GetCurrentResult.
        /// </summary>
        [SerializeField]
        public bool ManualSpinGame;

        /// <summary>
        /// Card-deal view for LCard. ButtonClick_ManualSpin starts its deal, and UpdateTotalText
        /// resets it when a value is placed on a board with no advance draws.
        /// </summary>
        [SerializeField]
        public LCardDeal LCardWindow;

        #region Game Board Data variables

        /// <summary>
        /// Set just before a post coroutine starts and cleared at the end of PostBetDetails. A
        /// second Bet or ManualSpin click during the request only shows a popup.
        /// </summary>
        private bool _BetInProgress = false;

        [SerializeField]
        public InputField _txtTicketNo;

        /// <summary>
        /// The ten txtQnty, txtTotal and txtMarket labels belong to 4D chance types 1 to 10 in that
        /// order. UpdateTotalText writes the first two sets and MarketRateChange writes the third.
        /// </summary>
        [SerializeField]
        private Text txtQnty_1;
        [SerializeField]
        private Text txtQnty_2;
        [SerializeField]
        private Text txtQnty_3;
        [SerializeField]
        private Text txtQnty_4;
        [SerializeField]
        private Text txtQnty_5;
        [SerializeField]
        private Text txtQnty_6;
        [SerializeField]
        private Text txtQnty_7;
        [SerializeField]
        private Text txtQnty_8;
        [SerializeField]
        private Text txtQnty_9;
        [SerializeField]
        private Text txtQnty_10;


        [SerializeField]
        private Text txtTotal_1;
        [SerializeField]
        private Text txtTotal_2;
        [SerializeField]
        private Text txtTotal_3;
        [SerializeField]
        private Text txtTotal_4;
        [SerializeField]
        private Text txtTotal_5;
        [SerializeField]
        private Text txtTotal_6;
        [SerializeField]
        private Text txtTotal_7;
        [SerializeField]
        private Text txtTotal_8;
        [SerializeField]
        private Text txtTotal_9;
        [SerializeField]
        private Text txtTotal_10;


        [SerializeField]
        private Text txtMarket_1;
        [SerializeField]
        private Text txtMarket_2;
        [SerializeField]
        private Text txtMarket_3;
        [SerializeField]
        private Text txtMarket_4;
        [SerializeField]
        private Text txtMarket_5;
        [SerializeField]
        private Text txtMarket_6;
        [SerializeField]
        private Text txtMarket_7;
        [SerializeField]
        private Text txtMarket_8;
        [SerializeField]
        private Text txtMarket_9;
        [SerializeField]
        private Text txtMarket_10;

        /// <summary>
        /// Written by Event_OnTimer_StartSpin with the draw time. ResultDrawWin is written by the
        /// result handler and emptied again by HideResultWindow.
        /// </summary>
        [SerializeField]
        private Text ResultDrawTime;

        [SerializeField]
        private Text ResultDrawWin;

        /// <summary>
        /// Shows the total of the last posted ticket. The value is kept in shared state so Start
        /// can restore it: 4D uses G4DLastTicketAmt and all other game types share
        /// G2DLastTicketAmt.
        /// </summary>
        [SerializeField]
        private Text LastTransaction;


        //--------------------------
        [SerializeField]
        private Button btnPoint2;

        [SerializeField]
        private Button btnMarket;
        #endregion

       

        #region Multi Series Play

        /// <summary>
        /// One toggle per 4D chance. MultiSeriesCheck_Changed reads the chance number from the last
        /// two characters of each toggle's GameObject name, so the names must end in two digits,
        /// such as 01 to 10.
        /// </summary>
        [SerializeField]
        private Toggle[] MultiSeriesCheckbox;

        [SerializeField]
        private Toggle CheckAll;

        [SerializeField]
        public Toggle checkFamily;

        /// <summary>
        /// True while at least one series toggle is on. SelectRowCol_TextChanged and
        /// MultiInput_CopyBoard copy the focused board to the selected series only while it is set.
        /// </summary>
        [HideInInspector]
        public bool MultiSeries_Selected = false;

        [HideInInspector]
        public List<int> MultiSeries_SelectedList = new List<int>();

        /// <summary>
        /// Chance type of the tab being edited, equal to the tab index plus one as set by
        /// Tabpage_Changed. It stays at 0 until the first tab change.
        /// </summary>
        [HideInInspector]
        public int MultiSeries_FocusedChance;

        #endregion

        /// <summary>
        /// Unity runs this after Awake. It sets the per-card multiplier, requests the first draw,
        /// connects the printer and hides the result views. When the scene opens while input is
        /// locked, the advance panel and last-transaction label are left as they were.
        /// </summary>
        void Start()
        {
            Debug.Log(SceneManager.GetActiveScene().name + "started.");

            // G2D cards get a multiplier of 5 and every other game gets 2. For 4D,
            // MarketRateChange(true) below sets 2 again on all cards, including any outside
            // _CardList.
            if (Static_RuntimeVariable.SelectedGameType == GameType.G2D)
            {
                _CardList.ForEach(x => x.QntyMultiplier = 5);
            }
            else
            {
                _CardList.ForEach(x => x.QntyMultiplier = 2);
            }


            // With AutoBet the bet button is hidden, because Event_OnTimer_NoMoreBet posts the
            // board by itself when betting closes.
            if (BetButton != null && Static_RuntimeVariable.Retailer_Data != null)
            {
                BetButton.gameObject.SetActive(!Static_RuntimeVariable.Retailer_Data.AutoBet);
            }

            // True marks the first load. RefreshOldResultList also uses the flag to decide whether
            // roulette wheels are set to the previous result.
            StartCoroutine(GetDrawtimeDetails(true));

            var msgs = Resources.FindObjectsOfTypeAll<FlashMsgBox>().FirstOrDefault();
            if (msgs != null)
            {
                var lastGameID = Static_RuntimeVariable.LastOpenedGame;
                var currGameId = Static_RuntimeVariable.Common_Request.GameTypeID;
                Static_RuntimeVariable.LastOpenedGame = Static_RuntimeVariable.Common_Request.GameTypeID;
            }

            // The printer's popup is pointed at this scene's message box before connecting, so
            // printer messages appear on the current board.
            printController = FindObjectOfType<PrintHandler>();
            if (printController != null)
            {
                printController.popupMsg = _PopupMessageBox;
                printController.ConnectPrinter();
            }

            // The horse race and result views start hidden. Event_OnTimer_StartSpin shows the
            // result window when a spin begins.
            if (HorseRaceWindow != null)
            {
                HorseRaceWindow.gameObject.SetActive(false);
            }

            if (_ResultWindow != null)
            {
                _ResultWindow.gameObject.SetActive(false);
            }

            // 4D opens with the flat rate table, a multiplier of 2 on every card.
            if (Static_RuntimeVariable.SelectedGameType == GameType.G4D)
            {
                MarketRateChange(true);
            }

            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }

            if (advanceController != null)
            {
                advanceController.gameObject.SetActive(true);
                advanceController.RefreshData();
            }

            // Restores the last ticket total kept across scene loads: 4D reads its own value and
            // every other game type reads the G2D one.
            if (Static_RuntimeVariable.SelectedGameType == GameType.G4D)
            {
                LastTransaction.text = Static_RuntimeVariable.G4DLastTicketAmt.ToString();
            }
            else
            {
                LastTransaction.text = Static_RuntimeVariable.G2DLastTicketAmt.ToString();
            }
        }

        /// <summary>
        /// Unity calls this before Start. Without retailer data it shows a network error with a
        /// Reload action and leaves the sleep setting unchanged; Start still runs afterwards.
        /// Otherwise the screen is kept awake for the whole session.
        /// </summary>
        void Awake()
        {
            if (Static_RuntimeVariable.Retailer_Data == null)
            {
                _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_FixedVariable.Error_Code_NetworkIssue, ErrorSeverity.Warning, "Reload", ErrorCategory.Ethernet);
                return;
            }
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }


        #region Button Events
        /// <summary>
        /// Validates the board and posts it as one ticket, or as one ticket per selected advance
        /// draw. Checks run in a fixed order, and each failure shows its own popup and stops:
        /// locked input, closed betting, empty board, minimum total, balance, per-card minimum,
        /// per-card maximum. Repeat data is saved before the in-progress check, so a rejected
        /// second click stores the same board again.
        /// </summary>
        public void ButtonClick_Bet()
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }

            if (!_HealthBar.AllowBet())
            {
                _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_BetTimeOver, ErrorSeverity.Info);
                return;
            }

            // With no advance draws the multiplier is 1, so the balance check uses the plain
            // total. Example: cards worth 10 and 20 give 30, and three advance draws need a
            // balance of at least 90.
            bool advanceExist = Static_RuntimeVariable.AdvanceSelectedCount > 0;
            int advanceMultiplyer = advanceExist ? Static_RuntimeVariable.AdvanceSelectedCount : 1;

            // Sums FinalQnty, not Quantity, so the total is the value after each card's
            // multiplier. Cards at zero or below are left out.
            var RequestValue = _CardList.Where(x => x.FinalQnty > 0).Sum(s => s.FinalQnty);
            if (RequestValue < 1)
            {
                _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_PlaceYourBetPlz, ErrorSeverity.Warning);
                return;
            }
            if (RequestValue < Static_SettingsVariable.MinTotalBet())
            {
                _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_Minimum10Pnt, ErrorSeverity.Warning);
                return;
            }
            if (RequestValue * advanceMultiplyer > Static_RuntimeVariable.Retailer_Data.Balance)
            {
                _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_LowBalance, ErrorSeverity.Warning);
                return;
            }

            bool NoQntyAllowed = false;

            // In G2D, any placed card under 5 blocks the bet; in G4D, any placed card under 2
            // does. Other game types skip this check. Example: G2D cards of 5 and 3 fail because
            // of the 3.
            if (Static_RuntimeVariable.SelectedGameType == GameType.G2D)
            {
                NoQntyAllowed = _CardList.Where(d => d.FinalQnty > 0).ToList().Exists(x => x.FinalQnty < 5);
            }
            if (Static_RuntimeVariable.SelectedGameType == GameType.G4D)
            {
                NoQntyAllowed = _CardList.Where(d => d.FinalQnty > 0).ToList().Exists(x => x.FinalQnty < 2);
            }

            if (NoQntyAllowed)
            {
                _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_LimitLow, ErrorSeverity.Warning);
                return;
            }

            // Each placed card is checked against the maximum for its own chance type, so one card
            // over its limit stops the whole ticket.
            if (_CardList.Where(d => d.FinalQnty > 0).ToList().Exists(x => x.FinalQnty > Static_SettingsVariable.MaxBetQuantity(x.ChanceType)))
            {
                _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_LimitExceeded, ErrorSeverity.Warning);
                return;
            }

            // GameID is 0 for advance bets because the draws are listed in GameIDLists instead.
            // That list is sorted by GameID, and PostBetDetails pairs the returned ticket IDs with
            // it by position.
            TicketPost_Request objReqData = new TicketPost_Request
            {
                AccessCode = Static_RuntimeVariable.Common_Request.AccessCode,
                AuthToken = Static_RuntimeVariable.Common_Request.AuthToken,
                AutoClaim = Static_RuntimeVariable.Retailer_Data.AutoClaim,
                GameID = advanceExist ? 0 : Static_RuntimeVariable.Draw_Data.GameID,
                GameTypeID = Static_RuntimeVariable.Draw_Data.GameTypeID,
                RetailerID = Static_RuntimeVariable.Retailer_Data.ID,
                Details = _CardList.Where(x => x.FinalQnty > 0).ToList().Select(y => new TicketPost_Request.TicketDetails
                {
                    ChanceID = y.ChanceType,
                    Item = y.Item,
                    Point = y.FinalQnty,
                    Qnty = y.Quantity
                }).ToList(),
                TotalAmount = RequestValue,
                GameIDLists = advanceExist ? advanceController.SelectedAdvance.OrderBy(x => x.GameID).Select(item => new TicketPost_Request.GameIDList
                {
                    ID = item.GameID,
                    DrawTime = item.DrawTime
                }).ToList() : null,
            };

            // Repeat data is stored as new TicketDetails objects rather than the Details entries
            // themselves. The LCHorse rename that PostBetDetails applies to Details therefore does
            // not change what ButtonClick_Repeat restores.
            Static_RuntimeVariable.RepeatCardData.Clear();
            Static_RuntimeVariable.RepeatCardData.AddRange(objReqData.Details.Select(p => new TicketPost_Request.TicketDetails
            {
                Item = p.Item,
                ChanceID = p.ChanceID,
                Point = p.Point,
                Qnty = p.Qnty
            }).ToList());


            if (_BetInProgress) // Restrict continuous click on bot_bet button
            {
                _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_BetInProgress, ErrorSeverity.Danger);
                return;
            }
            _BetInProgress = true;
            StartCoroutine(PostBetDetails(objReqData, advanceExist));
        }


        /// <summary>
        /// Resets the chip, the board and the advance selection, then confirms with a popup.
        /// PostBetDetails also calls it after a successful ticket. While input is locked BoardClear
        /// does nothing, but the chip is still reset and the popup still shows.
        /// </summary>
        public void ButtonClick_Clear()
        {
            _SelectedChip = Static_RuntimeVariable.DefaultChip;
            ChipChange(_SelectedChip);
            BoardClear();

            if (advanceController != null)
            {
                advanceController.ResetAdvance();
            }
            _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_BoardCleared, ErrorSeverity.Info);
        }

        /// <summary>
        /// Zeros every card and also empties every CardsKeyboardHandler input, including inactive
        /// ones, because those inputs keep their own text apart from the card quantities. Does
        /// nothing while input is locked.
        /// </summary>
        private void BoardClear()
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }


            // Only cards above zero are passed to SetQuantity.
            _CardList.Where(x => x.Quantity > 0).ToList().ForEach(x => x.SetQuantity(0));

            //logic to reset all textbox found in the scene
            var allInputFields = FindObjectsOfType<CardsKeyboardHandler>(true).ToList();
            if (allInputFields != null && allInputFields.Count >= 1)
            {
                foreach (var item in allInputFields)
                {
                    var inputFields = item.gameObject.GetComponentInChildren<InputField>();
                    if (inputFields != null)
                    {
                        inputFields.text = string.Empty;
                    }
                }
            }

            // Series toggles are cleared through isOn, which raises their change events. CheckAll
            // and checkFamily use SetIsOnWithoutNotify, so their handlers do not run.
            if (Static_RuntimeVariable.SelectedGameType == GameType.G4D)
            {
                MultiSeriesCheckbox.Where(x => x.isOn).ToList().ForEach(d => d.isOn = false);
            }

            if (CheckAll != null)
            {
                CheckAll.SetIsOnWithoutNotify(false);
            }

            if (checkFamily != null)
            {
                checkFamily.SetIsOnWithoutNotify(false);
            }
            UpdateTotalText();
        }

        /// <summary>
        /// Copies the erase checkbox into the shared EraseModeEnabled flag. With no checkbox
        /// assigned, erase mode is turned off.
        /// </summary>
        public void ButtonClick_Erase()
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }

            Static_RuntimeVariable.EraseModeEnabled = _EraseButton != null ? _EraseButton.IsChecked : false;
        }


        /// <summary>
        /// Expects "count_chance"; for example "5_2" picks 5 cards of chance type 2. Both parts are
        /// converted before the lock check, so a part that is not a number throws FormatException
        /// even on a locked board. Existing quantities of that chance are cleared first, then each
        /// picked card is set to the selected chip.
        /// </summary>
        public void ButtonClick_Random(string RandomAndChance)
        {
            string[] _values = RandomAndChance.Split('_');

            int ChanceType = Convert.ToInt32(_values[1]);
            int RandomCount = Convert.ToInt32(_values[0]);

            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }

            int selectedTab = 0;
            if (tabControl != null)
            {
                selectedTab = tabControl.selectedIndex;
            }

            // Chance type 3 is limited to the current tab, so only that tab's cards are cleared
            // and drawn from. Other chance types use every card of that type.
            if (ChanceType == 3)
            {
                _CardList.Where(x => x.Quantity > 0 && x.ChanceType == ChanceType && x.TabLocation == selectedTab).ToList().ForEach(x => x.SetQuantity(0));

                // Ordering by new Guids shuffles the cards. Take returns fewer than the count when
                // the chance has fewer cards.
                _CardList.Where(x => x.ChanceType == ChanceType && x.TabLocation == selectedTab).OrderBy(a => Guid.NewGuid()).Take(RandomCount).ToList().ForEach(b => b.SetQuantity(Static_RuntimeVariable.SelectedChip));
            }
            else
            {
                _CardList.Where(x => x.Quantity > 0 && x.ChanceType == ChanceType).ToList().ForEach(x => x.SetQuantity(0));
                _CardList.Where(x => x.ChanceType == ChanceType).OrderBy(a => Guid.NewGuid()).Take(RandomCount).ToList().ForEach(b => b.SetQuantity(Static_RuntimeVariable.SelectedChip));
            }

            UpdateTotalText();
        }

        /// <summary>
        /// Adds the selected chip to a group of cards of one chance type; the argument is
        /// "letter_chance", such as "e_1". Any other letter changes nothing but still refreshes the
        /// totals. Groups follow _CardList order, so the list order decides which cards count as
        /// low, high, odd or even.
        /// </summary>
        public void ButtonClick_EvenOdd_Left(string RandomAndChance)
        {
            string[] _values = RandomAndChance.Split('_');
            int ChanceType = Convert.ToInt32(_values[1]);


            if (_values[0] == "l" || _values[0] == "h" || _values[0] == "e" || _values[0] == "o" || _values[0] == "r" || _values[0] == "b")
            {
                // Low is the first half of that chance's cards, rounded down: 10 cards give the
                // first 5, and 9 give the first 4.
                if (_values[0] == "l")
                {
                    _CardList.Where(x => x.ChanceType == ChanceType).Take(_CardList.Where(d => d.ChanceType == ChanceType).ToList().Count / 2).ToList().ForEach(b => b.SetQuantity(b.Quantity + Static_RuntimeVariable.SelectedChip));
                }
                // High skips the low half, then takes at most half the count of the whole board.
                // With 10 cards of this chance on a board of at least 10 cards, the last 5 are
                // taken.
                if (_values[0] == "h")
                {
                    _CardList.Where(x => x.ChanceType == ChanceType).Skip(_CardList.Where(d => d.ChanceType == ChanceType).ToList().Count / 2).Take(_CardList.Count / 2).ToList().ForEach(b => b.SetQuantity(b.Quantity + Static_RuntimeVariable.SelectedChip));
                }
                // Odd and even use zero-based position within the chance: "o" takes positions 1,
                // 3, 5 and so on, and "e" takes 0, 2, 4.
                if (_values[0] == "o")
                {
                    _CardList.Where(x => x.ChanceType == ChanceType).Where((c, i) => i % 2 != 0).ToList().ForEach(b => b.SetQuantity(b.Quantity + Static_RuntimeVariable.SelectedChip));
                }
                if (_values[0] == "e")
                {
                    _CardList.Where(x => x.ChanceType == ChanceType).Where((c, i) => i % 2 == 0).ToList().ForEach(b => b.SetQuantity(b.Quantity + Static_RuntimeVariable.SelectedChip));
                }
                // Red and black select by each card's customTag, "r" or "b". Cards with any other
                // tag are never picked.
                if (_values[0] == "r")
                {
                    _CardList.Where(x => x.ChanceType == ChanceType).Where((c, i) => c.customTag == "r").ToList().ForEach(b => b.SetQuantity(b.Quantity + Static_RuntimeVariable.SelectedChip));
                }
                if (_values[0] == "b")
                {
                    _CardList.Where(x => x.ChanceType == ChanceType).Where((c, i) => c.customTag == "b").ToList().ForEach(b => b.SetQuantity(b.Quantity + Static_RuntimeVariable.SelectedChip));
                }
            }

            UpdateTotalText();
        }

        /// <summary>
        /// Uses the same argument format and groups as ButtonClick_EvenOdd_Left, but subtracts the
        /// selected chip instead of adding it. What a result at or below zero does is up to
        /// PlayCards.SetQuantity.
        /// </summary>
        public void ButtonClick_EvenOdd_Right(string RandomAndChance)
        {
            string[] _values = RandomAndChance.Split('_');
            int ChanceType = Convert.ToInt32(_values[1]);


            if (_values[0] == "l" || _values[0] == "h" || _values[0] == "e" || _values[0] == "o" || _values[0] == "r" || _values[0] == "b")
            {
                if (_values[0] == "l")
                {
                    _CardList.Where(x => x.ChanceType == ChanceType).Take(_CardList.Where(d => d.ChanceType == ChanceType).ToList().Count / 2).ToList().ForEach(b => b.SetQuantity(b.Quantity - Static_RuntimeVariable.SelectedChip));
                }
                if (_values[0] == "h")
                {
                    _CardList.Where(x => x.ChanceType == ChanceType).Skip(_CardList.Where(d => d.ChanceType == ChanceType).ToList().Count / 2).Take(_CardList.Count / 2).ToList().ForEach(b => b.SetQuantity(b.Quantity - Static_RuntimeVariable.SelectedChip));
                }
                if (_values[0] == "o")
                {
                    _CardList.Where(x => x.ChanceType == ChanceType).Where((c, i) => i % 2 != 0).ToList().ForEach(b => b.SetQuantity(b.Quantity - Static_RuntimeVariable.SelectedChip));
                }
                if (_values[0] == "e")
                {
                    _CardList.Where(x => x.ChanceType == ChanceType).Where((c, i) => i % 2 == 0).ToList().ForEach(b => b.SetQuantity(b.Quantity - Static_RuntimeVariable.SelectedChip));
                }
                if (_values[0] == "r")
                {
                    _CardList.Where(x => x.ChanceType == ChanceType).Where((c, i) => c.customTag == "r").ToList().ForEach(b => b.SetQuantity(b.Quantity - Static_RuntimeVariable.SelectedChip));
                }
                if (_values[0] == "b")
                {
                    _CardList.Where(x => x.ChanceType == ChanceType).Where((c, i) => c.customTag == "b").ToList().ForEach(b => b.SetQuantity(b.Quantity - Static_RuntimeVariable.SelectedChip));
                }
            }

            UpdateTotalText();
        }

        /// <summary>
        /// A left click adds the chip value to a whole row or column, and the right-click handler
        /// below subtracts it. RowColMultiValueChange decodes the name.
        /// </summary>
        public void ButtonClickLeft_SelectRowCol(string senderName)
        {
            RowColMultiValueChange(senderName, Static_RuntimeVariable.SelectedChip, Static_Function.MathAction.Add);
        }

        public void ButtonClickRight_SelectRowCol(string senderName)
        {
            RowColMultiValueChange(senderName, Static_RuntimeVariable.SelectedChip, Static_Function.MathAction.Substract);
        }

        /// <summary>
        /// Takes the row or column from the parent name of the UI element that has focus, not from
        /// a parameter, so the input must sit under an object named like "r_3_2" or "c_3_2". Text
        /// that does not parse leaves value at 0, which sets every card in that line to 0.
        /// </summary>
        public void SelectRowCol_TextChanged(string text)
        {
            string senderName = EventSystem.current.currentSelectedGameObject.transform.parent.name;
            if (senderName.StartsWith("r") || senderName.StartsWith("c"))
            {
                int value = 0;
                Int32.TryParse(text, out value);
                RowColMultiValueChange(senderName, value, Static_Function.MathAction.Fixed);
            }

            // On 4D with a series selected, each edit is copied from the focused chance to the
            // selected series.
            if (Static_RuntimeVariable.SelectedGameType == GameType.G4D && MultiSeries_Selected)
            {
                MultiInput_CopyBoard();
            }
        }

        /// <summary>
        /// Decodes "r_index_chance" or "c_index_chance"; for example, "c_4_1" is column 4 of chance
        /// type 1. It finds the matching cards and adds, subtracts or sets value on each. Any first
        /// part other than "r" is treated as a column.
        /// </summary>
        public void RowColMultiValueChange(string senderName, int value, Static_Function.MathAction action)
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }

            string[] _values = senderName.Split('_');

            bool IsRow = _values[0] == "r";
            int? Index = Convert.ToInt32(_values[1]);
            int? ChanceType = Convert.ToInt32(_values[2]);


            int selectedTab = 0;
            if (tabControl != null)
            {
                selectedTab = tabControl.selectedIndex;
            }

            List<PlayCards> temp_CardList = new List<PlayCards>();

            // Only chance 3 in TripleTwist and Triple_Chance is limited to the current tab. In
            // every other case the same row or column on every tab is changed.
            if (ChanceType == 3 && ((Static_RuntimeVariable.SelectedGameType == GameType.TripleTwist) || (Static_RuntimeVariable.SelectedGameType == GameType.Triple_Chance)))
            {
                if (IsRow)
                {
                    temp_CardList = _CardList.Where(a => a.RowPosition == Index && a.ChanceType == ChanceType && a.TabLocation == selectedTab).ToList();
                }
                else
                {
                    temp_CardList = _CardList.Where(a => a.ColPosition == Index && a.ChanceType == ChanceType && a.TabLocation == selectedTab).ToList();
                }
            }
            else
            {
                if (IsRow)
                {
                    temp_CardList = _CardList.Where(a => a.RowPosition == Index && a.ChanceType == ChanceType).ToList();
                }
                else
                {
                    temp_CardList = _CardList.Where(a => a.ColPosition == Index && a.ChanceType == ChanceType).ToList();
                }
            }


            switch (action)
            {
                case Static_Function.MathAction.Add:
                    temp_CardList.ForEach(b => b.SetQuantity(b.Quantity + value));
                    break;
                case Static_Function.MathAction.Substract:
                    temp_CardList.ForEach(b => b.SetQuantity(b.Quantity - value));
                    break;
                case Static_Function.MathAction.Fixed:
                    temp_CardList.ForEach(b => b.SetQuantity(value));
                    break;
            }

            UpdateTotalText();
        }

        /// <summary>
        /// Doubles every card above zero, for example 5 becomes 10. Empty cards stay empty.
        /// </summary>
        public void ButtonClick_Double()
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }

            _CardList.Where(x => x.Quantity > 0).ToList().ForEach(x => x.SetQuantity(x.Quantity * 2));
            _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_BoardMultiplied, ErrorSeverity.Info);//Board will be double the amount
            UpdateTotalText();
        }


        /// <summary>
        /// Restores the board saved by the last Bet or ManualSpin. Saved cards are set rather than
        /// added to, and cards not in the saved list keep their current value.
        /// </summary>
        public void ButtonClick_Repeat()
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }

            Static_RuntimeVariable.RepeatCardData.ForEach(item =>
            {
                // Repeat finds each saved entry by Item and ChanceID and sets that card's quantity
                // from the saved Point; an entry with no card on this board is passed over.
                _CardList.Where(x => x.Item == item.Item && x.ChanceType == item.ChanceID).FirstOrDefault()?.SetQuantity(Convert.ToInt32(item.Point));
            });
            _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_BoardRepeated, ErrorSeverity.Info); //Your previous entered values has been repeated.
            UpdateTotalText();
        }

        #endregion

        #region Above Board total bet function

        /// <summary>
        /// Rewrites the total labels from the cards. For 4D it shows, per chance, the raw Quantity
        /// sum and the FinalQnty sum, each multiplied by the number of advance draws when any are
        /// selected. Example: chance 1 with Quantity 5, FinalQnty 10 and 3 draws shows 15 and 30.
        /// Other games show only the overall total.
        /// </summary>
        public void UpdateTotalText()
        {
            var _RequestValue = _CardList.Sum(x => x.FinalQnty);
            // Zero means no advance draws. ButtonClick_Bet turns 0 into 1, but this method
            // branches on 0 so the totals are not multiplied by zero.
            int advanceMultiplyer = Static_RuntimeVariable.AdvanceSelectedCount;

            if (Static_RuntimeVariable.SelectedGameType == GameType.G4D)
            {
                var _1ST = _CardList.Where(x => x.ChanceType == 1).Sum(x => x.FinalQnty);
                var _2ND = _CardList.Where(x => x.ChanceType == 2).Sum(x => x.FinalQnty);
                var _3RD = _CardList.Where(x => x.ChanceType == 3).Sum(x => x.FinalQnty);
                var _4TH = _CardList.Where(x => x.ChanceType == 4).Sum(x => x.FinalQnty);
                var _5TH = _CardList.Where(x => x.ChanceType == 5).Sum(x => x.FinalQnty);
                var _6TH = _CardList.Where(x => x.ChanceType == 6).Sum(x => x.FinalQnty);
                var _7TH = _CardList.Where(x => x.ChanceType == 7).Sum(x => x.FinalQnty);
                var _8TH = _CardList.Where(x => x.ChanceType == 8).Sum(x => x.FinalQnty);
                var _9TH = _CardList.Where(x => x.ChanceType == 9).Sum(x => x.FinalQnty);
                var _10TH = _CardList.Where(x => x.ChanceType == 10).Sum(x => x.FinalQnty);

                var _1ST_temp = _CardList.Where(x => x.ChanceType == 1).Sum(x => x.Quantity);
                var _2ND_temp = _CardList.Where(x => x.ChanceType == 2).Sum(x => x.Quantity);
                var _3RD_temp = _CardList.Where(x => x.ChanceType == 3).Sum(x => x.Quantity);
                var _4TH_temp = _CardList.Where(x => x.ChanceType == 4).Sum(x => x.Quantity);
                var _5TH_temp = _CardList.Where(x => x.ChanceType == 5).Sum(x => x.Quantity);
                var _6TH_temp = _CardList.Where(x => x.ChanceType == 6).Sum(x => x.Quantity);
                var _7TH_temp = _CardList.Where(x => x.ChanceType == 7).Sum(x => x.Quantity);
                var _8TH_temp = _CardList.Where(x => x.ChanceType == 8).Sum(x => x.Quantity);
                var _9TH_temp = _CardList.Where(x => x.ChanceType == 9).Sum(x => x.Quantity);
                var _10TH_temp = _CardList.Where(x => x.ChanceType == 10).Sum(x => x.Quantity);

                if (advanceMultiplyer == 0)
                {
                    txtQnty_1.text = _1ST_temp.ToString();
                    txtQnty_2.text = _2ND_temp.ToString();
                    txtQnty_3.text = _3RD_temp.ToString();
                    txtQnty_4.text = _4TH_temp.ToString();
                    txtQnty_5.text = _5TH_temp.ToString();
                    txtQnty_6.text = _6TH_temp.ToString();
                    txtQnty_7.text = _7TH_temp.ToString();
                    txtQnty_8.text = _8TH_temp.ToString();
                    txtQnty_9.text = _9TH_temp.ToString();
                    txtQnty_10.text = _10TH_temp.ToString();


                    txtTotal_1.text = _1ST.ToString();
                    txtTotal_2.text = _2ND.ToString();
                    txtTotal_3.text = _3RD.ToString();
                    txtTotal_4.text = _4TH.ToString();
                    txtTotal_5.text = _5TH.ToString();
                    txtTotal_6.text = _6TH.ToString();
                    txtTotal_7.text = _7TH.ToString();
                    txtTotal_8.text = _8TH.ToString();
                    txtTotal_9.text = _9TH.ToString();
                    txtTotal_10.text = _10TH.ToString();

                    _TotalPlacedText.text = _RequestValue.ToString();
                }
                else
                {
                    txtQnty_1.text = (_1ST_temp * advanceMultiplyer).ToString();
                    txtQnty_2.text = (_2ND_temp * advanceMultiplyer).ToString();
                    txtQnty_3.text = (_3RD_temp * advanceMultiplyer).ToString();
                    txtQnty_4.text = (_4TH_temp * advanceMultiplyer).ToString();
                    txtQnty_5.text = (_5TH_temp * advanceMultiplyer).ToString();
                    txtQnty_6.text = (_6TH_temp * advanceMultiplyer).ToString();
                    txtQnty_7.text = (_7TH_temp * advanceMultiplyer).ToString();
                    txtQnty_8.text = (_8TH_temp * advanceMultiplyer).ToString();
                    txtQnty_9.text = (_9TH_temp * advanceMultiplyer).ToString();
                    txtQnty_10.text = (_10TH_temp * advanceMultiplyer).ToString();


                    txtTotal_1.text = (_1ST * advanceMultiplyer).ToString();
                    txtTotal_2.text = (_2ND * advanceMultiplyer).ToString();
                    txtTotal_3.text = (_3RD * advanceMultiplyer).ToString();
                    txtTotal_4.text = (_4TH * advanceMultiplyer).ToString();
                    txtTotal_5.text = (_5TH * advanceMultiplyer).ToString();
                    txtTotal_6.text = (_6TH * advanceMultiplyer).ToString();
                    txtTotal_7.text = (_7TH * advanceMultiplyer).ToString();
                    txtTotal_8.text = (_8TH * advanceMultiplyer).ToString();
                    txtTotal_9.text = (_9TH * advanceMultiplyer).ToString();
                    txtTotal_10.text = (_10TH * advanceMultiplyer).ToString();

                    _TotalPlacedText.text = (_RequestValue * advanceMultiplyer).ToString();
                }
            }
            else
            {
                {
                    if (advanceMultiplyer == 0)
                    {
                        _TotalPlacedText.text = _RequestValue.ToString();

                        // For LCard, placing a value on a board with no advance draws resets the
                        // dealt cards unless they are already reset.
                        if ((Static_RuntimeVariable.SelectedGameType == GameType.LCard) && (_RequestValue > 0) && LCardWindow != null && LCardWindow.IsReset == false)
                        {
                            LCardWindow.ResetCards();
                        }
                    }
                    else
                    {
                        _TotalPlacedText.text = (_RequestValue * advanceMultiplyer).ToString();
                    }
                }
            }
        }

        #endregion

        #region GameEvent Methods Override

        /// <summary>
        /// Fetches the current draw. On success it stores Draw_Data, copies its GameID into
        /// Common_Request for later calls, starts the timer, refreshes the balance and history, and
        /// clears the board. A reply with Status false offers Reload; a network error offers Login,
        /// and other request errors offer Reload.
        /// </summary>
        IEnumerator GetDrawtimeDetails(bool FirstTimeRun)
        {
            byte[] bodyData = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
            // The bool is formatted into the URL template, so the service receives it as the text
            // True or False.
            var AcceptReqURL = string.Format(Static_ServiceVariable.ServiceURL_GetGameDetails, FirstTimeRun);

            using (UnityWebRequest www = UnityWebRequest.Get(AcceptReqURL))
            {
                www.certificateHandler = new AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
                www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
                www.downloadHandler = new DownloadHandlerBuffer();
                // A GET request has no body by default, so the serialized Common_Request, holding
                // the access code and auth token, is attached through an upload handler. Every GET
                // in this class sends it this way.
                www.uploadHandler = new UploadHandlerRaw(bodyData);
                www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
                yield return www.SendWebRequest();
                if (www.error == null)
                {
                    var ReturnData = JsonConvert.DeserializeObject<GetGameDetails_Response>(www.downloadHandler.text);
                    if (ReturnData.Status)
                    {
                        Static_RuntimeVariable.Draw_Data = ReturnData;
                        Static_RuntimeVariable.Common_Request.GameID = ReturnData.GameID;

                        // Manual-spin scenes have no countdown; ButtonClick_ManualSpin starts
                        // their rounds.
                        if (ManualSpinGame == false)
                        {
                            _HealthBar.StartTimer(Static_RuntimeVariable.Draw_Data.DrawTime, Static_RuntimeVariable.Draw_Data.CurrentTime);
                        }

                        _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_PlaceYourBetPlz, ErrorSeverity.Info);
                        _HealthBar.RefreshBalance();

                        if (_EraseButton != null)
                        {
                            _EraseButton.IsChecked = false;
                        }

                        //clear all buttons value
                        if (_CardList.Exists(x => x.Quantity > 0))
                        {
                            _CardList.Where(x => x.Quantity > 0).ToList().ForEach(x => x.SetQuantity(0));
                            UpdateTotalText();
                        }

                        RefreshOldResultList(FirstTimeRun);

                        if (advanceController != null)
                        {
                            advanceController.gameObject.SetActive(true);
                            advanceController.RefreshData();
                        }
                    }
                    else
                    {
                        _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_UnableToGetDrawDetails, Static_FixedVariable.Error_Code_UnableToGetDrawDetails, ErrorSeverity.Warning, "Reload");
                    }
                }
                else
                {
                    // A network error means the service could not be reached, and the dialog
                    // offers Login. Other errors, such as an HTTP error status, offer Reload.
                    if (www.isNetworkError)
                    {
                        _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet);
                    }
                    else
                    {
                        _ErrorDialog.ShowError(Static_FixedVariable.Message_TicketPostError, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload");
                    }
                }
            }
        }

        /// <summary>
        /// Sends the ticket and handles the reply. The URL is chosen in priority order: advance,
        /// then manual spin, then the normal ticket post. Any reply without a request error updates
        /// the last-transaction label, even when the server rejects the ticket. _BetInProgress is
        /// released after both branches.
        /// </summary>
        IEnumerator PostBetDetails(TicketPost_Request objReqData, bool advanceExist)
        {

            string URL_Path = string.Empty;

            if (advanceExist == true)
            {
                URL_Path = Static_ServiceVariable.ServiceURL_TicketPostAdvance;
            }
            else if (ManualSpinGame == true)
            {
                URL_Path = Static_ServiceVariable.ServiceURL_ManualSpin;
            }
            else
            {
                URL_Path = Static_ServiceVariable.ServiceURL_TicketPost;
            }

            var bodyData = JsonConvert.SerializeObject(objReqData);

            // Post with a string body prepares form data, so the upload handler is replaced with
            // the raw UTF-8 JSON bytes and the content type header is set explicitly.
            using (UnityWebRequest www = UnityWebRequest.Post(URL_Path, bodyData))
            {
                www.certificateHandler = new AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
                www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
                www.downloadHandler = new DownloadHandlerBuffer();
                byte[] jsonToSend = new UTF8Encoding().GetBytes(bodyData);
                www.uploadHandler = new UploadHandlerRaw(jsonToSend);
                www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
                yield return www.SendWebRequest();
                if (www.error == null)
                {
                    // For manual spin, the reply carries the result itself and it is stored in
                    // Result_Data for the spin handlers. The board is not cleared here, and the
                    // balance comes later from Result_Data.Balance in Event_OnResultSpinCompleted.
                    if (ManualSpinGame == true)
                    {
                        #region Manual Spin Response

                        ManualSpin_Response retdata = JsonConvert.DeserializeObject<ManualSpin_Response>(www.downloadHandler.text);

                        if (retdata.Status)
                        {
                            Static_RuntimeVariable.Result_Data = new GetResult_Response
                            {
                                Result = retdata.Result,
                                GameID = retdata.GameID,
                                JackpotMultiply = retdata.JackpotMultiply,
                                Balance = Convert.ToDouble(retdata.Balance),
                                WinPoint = retdata.WinPoint,
                            };
                        }
                        else
                        {
                            // Result_Data stays null here because ButtonClick_ManualSpin cleared
                            // it, so Event_OnPreSpinCompleted hands the wheel no result.
                            _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_TicketPostError + retdata.Message, ErrorSeverity.Danger);
                        }
                        #endregion
                    }
                    else
                    {
                        #region Ticket Post Response
                        TicketPost_Response retdata = JsonConvert.DeserializeObject<TicketPost_Response>(www.downloadHandler.text);
                        // Success clears the board first, then sets the balance from the reply and
                        // refreshes the health bar.
                        if (retdata.Status)
                        {
                            //clear all the enter values from shopping cart and repeat mode
                            ButtonClick_Clear();//&it will assign chip to default one,
                                                //update balance amount
                            Static_RuntimeVariable.Retailer_Data.Balance = retdata.Balance;
                            _HealthBar.RefreshBalance();
                            if (_EraseButton != null)
                            {
                                _EraseButton.IsChecked = false;
                            }

                            _SelectedChip = Static_RuntimeVariable.DefaultChip;
                            ChipChange(_SelectedChip);

                            // For advance bets the popup ends with the ticket count, such as "
                            // Count#3"; otherwise it ends with the single ticket ID.
                            _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_TicketPostSucceeded + (advanceExist ? " Count#" + retdata.TicketIDList.Count.ToString() : retdata.TicketID.ToString()), ErrorSeverity.Info); //"Ticket Posted Successfully" + TicketID are inserted into message

                            var displayChanceData = true;


                            // For LCHorse, each printed item becomes the item, a "-" and the name
                            // from Static_Function.GetHorseNameByResult, and chance data is hidden
                            // on the ticket. This edits objReqData.Details, which RepeatCardData
                            // does not share.
                            if (Static_RuntimeVariable.SelectedGameType == GameType.LCHorse)
                            {
                                //Modify Ticket data to find actual horse
                                objReqData.Details.ForEach(x => x.Item = x.Item + "-" + Static_Function.GetHorseNameByResult(x.Item));
                                displayChanceData = false;
                            }

                            // One ticket is printed per returned ticket ID, pairing the i-th ID
                            // with the i-th GameIDLists entry as sorted by GameID in
                            // ButtonClick_Bet. Print exceptions are caught and discarded per
                            // ticket, so the remaining tickets still print and the rest of this
                            // handler still runs.
                            if (advanceExist)
                            {
                                for (int i = 0; i < retdata.TicketIDList.Count; i++)
                                {
                                    var ticketID = retdata.TicketIDList[i];
                                    var gameID = objReqData.GameIDLists[i].ID;
                                    var drawTime = objReqData.GameIDLists[i].DrawTime;

                                    try
                                    {
                                        if (printController != null)
                                        {
                                            printController.PrintTicket(Static_RuntimeVariable.Draw_Data.GameName, gameID, drawTime, retdata.TicketTime, objReqData.TotalAmount, objReqData.Details, ticketID.ToString(), false, displayChanceData);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        
                                    }
                                }
                            }
                            else
                            {
                                try
                                {
                                    if (printController != null)
                                    {
                                        printController.PrintTicket(Static_RuntimeVariable.Draw_Data.GameName, Static_RuntimeVariable.Draw_Data.GameID, Static_RuntimeVariable.Draw_Data.DrawTime, retdata.TicketTime, objReqData.TotalAmount, objReqData.Details, retdata.TicketID.ToString(), false, displayChanceData);
                                    }
                                }
                                catch (Exception)
                                {
                                    
                                }

                            }

                            // For G100D, the last ticket ID is kept for ReprintLastTicket. It is
                            // the single TicketID when that is non-zero, else the last entry of
                            // TicketIDList; for example, a list of 101, 102, 103 gives 103.
                            if (Static_RuntimeVariable.SelectedGameType == GameType.G100D)
                            {
                                Static_RuntimeVariable.G100D.LastTicketID = retdata.TicketID == 0 ? retdata.TicketIDList[retdata.TicketIDList.Count - 1] : retdata.TicketID;

                            }

                        }
                        else
                        {
                            _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_TicketPostError + retdata.Message, ErrorSeverity.Danger);
                        }
                        #endregion
                    }


                    // Stored in shared runtime state so Start can show it again after the scene
                    // reloads.
                    if (Static_RuntimeVariable.SelectedGameType == GameType.G4D)
                    {
                        Static_RuntimeVariable.G4DLastTicketAmt = objReqData.TotalAmount;
                        LastTransaction.text = objReqData.TotalAmount.ToString();
                    }
                    else
                    {
                        Static_RuntimeVariable.G2DLastTicketAmt = objReqData.TotalAmount;
                        LastTransaction.text = objReqData.TotalAmount.ToString();
                    }
                }
                else
                {
                    if (www.isNetworkError)
                    {
                        _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet);
                    }
                    else
                    {
                        _ErrorDialog.ShowError(Static_FixedVariable.Message_TicketPostError, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload");
                    }
                }

                // Runs after both the success and the error branch, which allows the next bet.
                _BetInProgress = false; //release the bot_bet button
            }
        }

        /// <summary>
        /// Marks the chip whose ChipValue matches as selected in its Animator, and every other chip
        /// as not selected. It then stores the value as the shared chip that the card-filling
        /// methods use. A value with no matching chip deselects all chips but is still stored.
        /// </summary>
        private void ChipChange(int value)
        {
            var CasinoChips = FindObjectsOfType<CasinoChip>().ToList();
            foreach (var item in CasinoChips)
            {
                if (item.ChipValue == value)
                {
                    item.GetComponent<Animator>().SetBool("Selected", true);
                }
                else
                {
                    item.GetComponent<Animator>().SetBool("Selected", false);
                }
            }
            Static_RuntimeVariable.SelectedChip = value;
        }

        /// <summary>
        /// Fills the history slots from Draw_Data.OldResultList and points the wheel, ball and
        /// preview at the newest result, entry 0. Does nothing without retailer data or a history
        /// list.
        /// </summary>
        private void RefreshOldResultList(bool FirstTimeRun)
        {
            if (Static_RuntimeVariable.Retailer_Data == null)
            {
                return;
            }

            if (Static_RuntimeVariable.Draw_Data.OldResultList == null)
            {
                return;
            }

            int OldResultListCount = Static_RuntimeVariable.Draw_Data.OldResultList.Count;
            int TotalRecords = _OldResultList.Length;
            // The loop runs over the slots, not the history, so extra history entries are ignored
            // and extra slots are blanked. Example: 10 slots and 6 results fill slots 0 to 5 and
            // clear slots 6 to 9.
            for (int i = 0; i < TotalRecords; i++)
            {
                if ((i + 1) <= OldResultListCount)
                {
                    GetRecentResult_Response.RecentResultList oldResult = Static_RuntimeVariable.Draw_Data.OldResultList[i];

                    List<string> rotaryResult = new List<string>();

                    // G100D results carry 100 separate values, R_00 to R_99, which are passed to
                    // the slot in that order. Other games pass an empty list.
                    if (Static_RuntimeVariable.SelectedGameType == GameType.G100D)
                    {
                        rotaryResult.Add(oldResult.R_00);
                        rotaryResult.Add(oldResult.R_01);
                        rotaryResult.Add(oldResult.R_02);
                        rotaryResult.Add(oldResult.R_03);
                        rotaryResult.Add(oldResult.R_04);
                        rotaryResult.Add(oldResult.R_05);
                        rotaryResult.Add(oldResult.R_06);
                        rotaryResult.Add(oldResult.R_07);
                        rotaryResult.Add(oldResult.R_08);
                        rotaryResult.Add(oldResult.R_09);

                        rotaryResult.Add(oldResult.R_10);
                        rotaryResult.Add(oldResult.R_11);
                        rotaryResult.Add(oldResult.R_12);
                        rotaryResult.Add(oldResult.R_13);
                        rotaryResult.Add(oldResult.R_14);
                        rotaryResult.Add(oldResult.R_15);
                        rotaryResult.Add(oldResult.R_16);
                        rotaryResult.Add(oldResult.R_17);
                        rotaryResult.Add(oldResult.R_18);
                        rotaryResult.Add(oldResult.R_19);

                        rotaryResult.Add(oldResult.R_20);
                        rotaryResult.Add(oldResult.R_21);
                        rotaryResult.Add(oldResult.R_22);
                        rotaryResult.Add(oldResult.R_23);
                        rotaryResult.Add(oldResult.R_24);
                        rotaryResult.Add(oldResult.R_25);
                        rotaryResult.Add(oldResult.R_26);
                        rotaryResult.Add(oldResult.R_27);
                        rotaryResult.Add(oldResult.R_28);
                        rotaryResult.Add(oldResult.R_29);

                        rotaryResult.Add(oldResult.R_30);
                        rotaryResult.Add(oldResult.R_31);
                        rotaryResult.Add(oldResult.R_32);
                        rotaryResult.Add(oldResult.R_33);
                        rotaryResult.Add(oldResult.R_34);
                        rotaryResult.Add(oldResult.R_35);
                        rotaryResult.Add(oldResult.R_36);
                        rotaryResult.Add(oldResult.R_37);
                        rotaryResult.Add(oldResult.R_38);
                        rotaryResult.Add(oldResult.R_39);

                        rotaryResult.Add(oldResult.R_40);
                        rotaryResult.Add(oldResult.R_41);
                        rotaryResult.Add(oldResult.R_42);
                        rotaryResult.Add(oldResult.R_43);
                        rotaryResult.Add(oldResult.R_44);
                        rotaryResult.Add(oldResult.R_45);
                        rotaryResult.Add(oldResult.R_46);
                        rotaryResult.Add(oldResult.R_47);
                        rotaryResult.Add(oldResult.R_48);
                        rotaryResult.Add(oldResult.R_49);

                        rotaryResult.Add(oldResult.R_50);
                        rotaryResult.Add(oldResult.R_51);
                        rotaryResult.Add(oldResult.R_52);
                        rotaryResult.Add(oldResult.R_53);
                        rotaryResult.Add(oldResult.R_54);
                        rotaryResult.Add(oldResult.R_55);
                        rotaryResult.Add(oldResult.R_56);
                        rotaryResult.Add(oldResult.R_57);
                        rotaryResult.Add(oldResult.R_58);
                        rotaryResult.Add(oldResult.R_59);

                        rotaryResult.Add(oldResult.R_60);
                        rotaryResult.Add(oldResult.R_61);
                        rotaryResult.Add(oldResult.R_62);
                        rotaryResult.Add(oldResult.R_63);
                        rotaryResult.Add(oldResult.R_64);
                        rotaryResult.Add(oldResult.R_65);
                        rotaryResult.Add(oldResult.R_66);
                        rotaryResult.Add(oldResult.R_67);
                        rotaryResult.Add(oldResult.R_68);
                        rotaryResult.Add(oldResult.R_69);

                        rotaryResult.Add(oldResult.R_70);
                        rotaryResult.Add(oldResult.R_71);
                        rotaryResult.Add(oldResult.R_72);
                        rotaryResult.Add(oldResult.R_73);
                        rotaryResult.Add(oldResult.R_74);
                        rotaryResult.Add(oldResult.R_75);
                        rotaryResult.Add(oldResult.R_76);
                        rotaryResult.Add(oldResult.R_77);
                        rotaryResult.Add(oldResult.R_78);
                        rotaryResult.Add(oldResult.R_79);
                        rotaryResult.Add(oldResult.R_80);
                        rotaryResult.Add(oldResult.R_81);
                        rotaryResult.Add(oldResult.R_82);
                        rotaryResult.Add(oldResult.R_83);
                        rotaryResult.Add(oldResult.R_84);
                        rotaryResult.Add(oldResult.R_85);
                        rotaryResult.Add(oldResult.R_86);
                        rotaryResult.Add(oldResult.R_87);
                        rotaryResult.Add(oldResult.R_88);
                        rotaryResult.Add(oldResult.R_89);
                        rotaryResult.Add(oldResult.R_90);
                        rotaryResult.Add(oldResult.R_91);
                        rotaryResult.Add(oldResult.R_92);
                        rotaryResult.Add(oldResult.R_93);
                        rotaryResult.Add(oldResult.R_94);
                        rotaryResult.Add(oldResult.R_95);
                        rotaryResult.Add(oldResult.R_96);
                        rotaryResult.Add(oldResult.R_97);
                        rotaryResult.Add(oldResult.R_98);
                        rotaryResult.Add(oldResult.R_99);
                    }


                    // The two formats differ in clock and precision: a draw at 14:05:30 shows as
                    // "02:05 PM" normally and as "14:05:30" when ShowAllDraw is on.
                    if (!Static_RuntimeVariable.Retailer_Data.ShowAllDraw)
                    {
                        // display the draw time without seconds
                        _OldResultList[i].ShowResult(oldResult.Result, oldResult.DrawTime.ToString("hh:mm tt"), oldResult.Multiply, rotaryResult);
                    }
                    else
                    {
                        // display all the draw time by exact time( seconds are included)
                        _OldResultList[i].ShowResult(oldResult.Result, oldResult.DrawTime.ToString("HH:mm:ss"), oldResult.Multiply, rotaryResult);
                    }
                }
                else
                {
                    // Empty strings and a null list clear a slot that has no history entry.
                    _OldResultList[i].ShowResult(string.Empty, string.Empty, string.Empty, null);
                }
            }

            // The four roulette types set the wheel's last result only when FirstTimeRun is true,
            // that is on the load from Start. Other wheel games are set on every refresh.
            if (_ResultWheel != null && Static_RuntimeVariable.Draw_Data.OldResultList.Count > 0)
            {
                if (Static_RuntimeVariable.SelectedGameType == GameType.Amerikan_Roulette ||
                    Static_RuntimeVariable.SelectedGameType == GameType.European_Roulette ||
                    Static_RuntimeVariable.SelectedGameType == GameType.Mini_Roulette ||
                    Static_RuntimeVariable.SelectedGameType == GameType.RouletteSpin)
                {
                    if (FirstTimeRun)
                        _ResultWheel.SetLastResult(Static_RuntimeVariable.Draw_Data.OldResultList[0].Result, Static_RuntimeVariable.Draw_Data.OldResultList[0].Multiply);
                }
                else
                    _ResultWheel.SetLastResult(Static_RuntimeVariable.Draw_Data.OldResultList[0].Result, Static_RuntimeVariable.Draw_Data.OldResultList[0].Multiply);
            }

            if (_BallSphere != null && Static_RuntimeVariable.Draw_Data.OldResultList.Count > 0)
            {
                _BallSphere.SetLastResult(Static_RuntimeVariable.Draw_Data.OldResultList[0].Result, Static_RuntimeVariable.Draw_Data.OldResultList[0].Multiply);
            }

            if (LastResultPreview != null)
            {
                if (Static_RuntimeVariable.Draw_Data.OldResultList.Count > 0)
                {
                    LastResultPreview.PreviewResult(Static_RuntimeVariable.Draw_Data.OldResultList[0].Result,
                    Static_RuntimeVariable.Draw_Data.OldResultList[0].Multiply,
                    Static_RuntimeVariable.Draw_Data.OldResultList[0].DrawTime);
                }
                else
                {
                    LastResultPreview.HidePreview();
                }
            }
        }

        /// <summary>
        /// Called when the result animation ends. It unlocks input, applies the balance from
        /// Result_Data and switches to the tab holding the result card. Matching cards are animated
        /// as winners when WinPoint is above 0 and as the plain result otherwise. It then updates
        /// the win labels, replays the stage animation and schedules HideResultWindow.
        /// </summary>
        public override void Event_OnResultSpinCompleted()
        {
            Static_RuntimeVariable.LockUserInput = false;
            if (lightBulb != null)
                lightBulb?.SetBool("Play", false);

            if (_BallSphere != null)
                _BallSphere.StopSpin(Static_RuntimeVariable.Result_Data.Result, Static_RuntimeVariable.Result_Data.JackpotMultiply);

            // Result_Data.Balance is a double and is cast to decimal here. For manual spin it came
            // from the post reply, otherwise from GetCurrentResult.
            Static_RuntimeVariable.Retailer_Data.Balance = (decimal)Static_RuntimeVariable.Result_Data.Balance;
            _HealthBar.RefreshBalance();
            if (_EraseButton != null)
                _EraseButton.IsChecked = false;

            if (Static_RuntimeVariable.Result_Data.WinPoint > 0) // Winner Notification
            {
                if (tabControl != null)
                {
                    // Moves to the tab of the first card whose Item equals the result, so the
                    // highlighted cards are on screen.
                    int tabPage = _CardList.Where(x => x.Item == Static_RuntimeVariable.Result_Data.Result).FirstOrDefault().TabLocation;
                    tabControl.ButtonMouseClick(tabPage);
                }
                // Static_ResultList.SearchWinningCards decides which cards match the result for
                // this game type; this handler only chooses the animation.
                Static_ResultList.SearchWinningCards(Static_RuntimeVariable.SelectedGameType, _CardList, Static_RuntimeVariable.Result_Data.Result).ForEach(x => x.Animate_Winner());

                // Only manual-spin games show the win message box; timed games show the win only
                // in the labels below.
                if (ManualSpinGame)
                {
                    _WinMsgBox.ShowWinMsg(Static_RuntimeVariable.Result_Data.WinPoint.ToString());
                }

                if (_BallSphere != null)
                    _BallSphere.Animate_Coin();
            }
            else
            {
                if (tabControl != null)
                {
                    int tabPage = _CardList.Where(x => x.Item == Static_RuntimeVariable.Result_Data.Result).FirstOrDefault().TabLocation;
                    tabControl.ButtonMouseClick(tabPage);
                }
                Static_ResultList.SearchWinningCards(Static_RuntimeVariable.SelectedGameType, _CardList, Static_RuntimeVariable.Result_Data.Result).ForEach(x => x.Animate_Result());

                if (_BallSphere != null)
                    _BallSphere.Animate_Fire();
            }

            // Any JackpotMultiply value other than "N" also plays the coin animation on the ball,
            // whether or not the draw was a win.
            if (Static_RuntimeVariable.Result_Data.JackpotMultiply != "N" && _BallSphere != null)
            {
                _BallSphere.Animate_Coin();
            }

            if (txtWinPoint != null)
                txtWinPoint.text = Static_RuntimeVariable.Result_Data.WinPoint.ToString();

            if (ResultDrawWin != null)
            {
                ResultDrawWin.text = Static_RuntimeVariable.Result_Data.WinPoint.ToString();
            }

            // The trigger is reset before it is set, so a "start" still queued from an earlier
            // result does not stay pending.
            if (_ResultStageAnimator != null)
                _ResultStageAnimator.ResetTrigger("start");

            //Show the Animation
            if (_ResultStageAnimator != null)
                _ResultStageAnimator.SetTrigger("start");

            //Start the indicator
            if (_IndicatorAnimation != null)
            {
                // The indicator object is activated before its trigger is set, because an inactive
                // Animator does not run its state machine.
                _IndicatorAnimation.gameObject.SetActive(true);
                _IndicatorAnimation.SetTrigger("blink");
            }

            //Hide the result window after 5 seconds
            StartCoroutine(HideResultWindow());

        }

        /// <summary>
        /// After 5 seconds, hides the result window, clears the win labels and loads the next draw
        /// with GetDrawtimeDetails(false). That call also clears the board and restarts the timer,
        /// which closes the draw cycle.
        /// </summary>
        IEnumerator HideResultWindow()
        {
            yield return new WaitForSeconds(5);

            if (_ResultWindow != null)
                _ResultWindow.SetActive(false);

            if (txtWinPoint != null)
                txtWinPoint.text = string.Empty;

            if (ResultDrawWin != null)
            {
                ResultDrawWin.text = string.Empty;
            }

            StartCoroutine(GetDrawtimeDetails(false));
        }

        /// <summary>
        /// Hands the fetched result to the wheel and the horse race. With no result yet it returns
        /// and leaves their result fields as they were. For 4D the nine further values R_02 to R_10
        /// also go to the wheel.
        /// </summary>
        public override void Event_OnPreSpinCompleted()
        {
            if (Static_RuntimeVariable.Result_Data == null || string.IsNullOrEmpty(Static_RuntimeVariable.Result_Data.Result))
            {
                return;
            }

            if (_ResultWheel != null)
                _ResultWheel.Result = Static_RuntimeVariable.Result_Data.Result;

            if (Static_RuntimeVariable.SelectedGameType == GameType.G4D)
            {
                _ResultWheel.Result_2 = Static_RuntimeVariable.Result_Data.R_02;
                _ResultWheel.Result_3 = Static_RuntimeVariable.Result_Data.R_03;
                _ResultWheel.Result_4 = Static_RuntimeVariable.Result_Data.R_04;
                _ResultWheel.Result_5 = Static_RuntimeVariable.Result_Data.R_05;
                _ResultWheel.Result_6 = Static_RuntimeVariable.Result_Data.R_06;
                _ResultWheel.Result_7 = Static_RuntimeVariable.Result_Data.R_07;
                _ResultWheel.Result_8 = Static_RuntimeVariable.Result_Data.R_08;
                _ResultWheel.Result_9 = Static_RuntimeVariable.Result_Data.R_09;
                _ResultWheel.Result_10 = Static_RuntimeVariable.Result_Data.R_10;
            }

            if (_ResultWheel != null)
                _ResultWheel.Multiply = Static_RuntimeVariable.Result_Data.JackpotMultiply;

            if (HorseRaceWindow != null)
                HorseRaceWindow.Result = Static_RuntimeVariable.Result_Data.Result;

            if (HorseRaceWindow != null)
                HorseRaceWindow.Multiply = Static_RuntimeVariable.Result_Data.JackpotMultiply;
        }

        /// <summary>
        /// Stops the ball and shows an error that offers Reload when no result was found.
        /// </summary>
        public override void Event_OnNoResultFoundError()
        {
            if (_BallSphere != null)
                _BallSphere.RotateBall = false;

            _ErrorDialog.ShowError(Static_FixedVariable.Message_TicketPostError, Static_FixedVariable.Message_TicketPostError, ErrorSeverity.Warning, "Reload");
        }

        public override void Event_OnTimer_LastChance()
        {
        }

        /// <summary>
        /// Betting closes. With AutoBet, a board holding any positive quantity is posted through
        /// ButtonClick_Bet, which still runs all its checks; without AutoBet the board is cleared.
        /// The roulette ball is hidden either way.
        /// </summary>
        public override void Event_OnTimer_NoMoreBet()
        {
            if (Static_RuntimeVariable.Retailer_Data.AutoBet)
            {
                if (_CardList.Where(x => x.Quantity > 0).Sum(s => s.Quantity) > 0)
                {
                    ButtonClick_Bet();
                }
            }
            else
            {
                if (_CardList.Where(x => x.Quantity > 0).Sum(s => s.Quantity) > 0)
                {
                    BoardClear();
                }
            }

            if (_ResultWheel != null)
                _ResultWheel.HideRouletteBall();

            // Input is locked last, because ButtonClick_Bet and BoardClear both return early while
            // LockUserInput is set.
            Static_RuntimeVariable.LockUserInput = true;
        }

        /// <summary>
        /// Result collection runs only once a draw has been loaded, that is when GameID is not 0.
        /// Result_Data is cleared first so a result from the previous draw is not shown for this
        /// one.
        /// </summary>
        public override void Event_OnTimer_CollectResult()
        {
            if (Static_RuntimeVariable.Draw_Data.GameID != 0)
            {
                Static_RuntimeVariable.Result_Data = null;
                StartCoroutine(GetCurrentResult());
            }
        }

        /// <summary>
        /// Second attempt: fetches again only when the first left no result.
        /// </summary>
        public override void Event_OnTimer_CollectResultSecond()
        {
            if (Static_RuntimeVariable.Result_Data == null || string.IsNullOrEmpty(Static_RuntimeVariable.Result_Data.Result))
            {
                StartCoroutine(GetCurrentResult());
            }
        }

        /// <summary>
        /// Fetches the result for the draw named in Common_Request, whose GameID GetDrawtimeDetails
        /// sets. A reply with Status false clears Result_Data through Result_Data_clear. Request
        /// errors show the usual dialog and leave Result_Data unchanged.
        /// </summary>
        IEnumerator GetCurrentResult()
        {
            byte[] bodyData = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
            var AcceptReqURL = Static_ServiceVariable.ServiceURL_GetResult;

            using (UnityWebRequest www = UnityWebRequest.Get(AcceptReqURL))
            {
                www.certificateHandler = new AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
                www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
                www.downloadHandler = new DownloadHandlerBuffer();
                www.uploadHandler = new UploadHandlerRaw(bodyData);
                www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
                yield return www.SendWebRequest();
                if (www.error == null)
                {
                    var ReturnData = JsonConvert.DeserializeObject<GetResult_Response>(www.downloadHandler.text);
                    if (ReturnData.Status)
                    {
                        Static_RuntimeVariable.Result_Data = ReturnData;
                    }
                    else
                    {
                        Static_RuntimeVariable.Result_Data_clear();
                    }
                }
                else
                {
                    if (www.isNetworkError)
                    {
                        _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet);
                    }
                    else
                    {
                        _ErrorDialog.ShowError(Static_FixedVariable.Message_TicketPostError, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload");
                    }
                }
            }
        }

        /// <summary>
        /// Shows the result window, starts the wheel, horse race, bulb and ball where present, then
        /// fills the header labels. ButtonClick_ManualSpin also calls it directly, before the
        /// result has arrived.
        /// </summary>
        public override void Event_OnTimer_StartSpin()
        {
            if (_ResultWindow != null)
                _ResultWindow.SetActive(true);

            if (_ResultWheel != null)
                _ResultWheel.StartSpin();

            if (HorseRaceWindow != null)
                HorseRaceWindow.StartRace();

            if (lightBulb != null)
                lightBulb.SetBool("Play", true);

            if (_BallSphere != null)
                _BallSphere.ClearResult();
            if (_BallSphere != null)
                _BallSphere.StartSpin();

            if (txtRetailerName != null)
                txtRetailerName.text = Static_RuntimeVariable.Retailer_Data.Code;

            // Draw times here use the 12-hour form without seconds; for example, 14:05 shows as
            // "02:05 PM".
            if (txtDrawTime != null)
                txtDrawTime.text = Static_RuntimeVariable.Draw_Data.DrawTime.ToString("hh:mm tt");

            if (ResultDrawTime != null)
            {
                ResultDrawTime.text = Static_RuntimeVariable.Draw_Data.DrawTime.ToString("hh:mm tt");
            }

            if (txtdraw != null)
                txtdraw.text = Static_RuntimeVariable.Draw_Data.GameID.ToString();

            if (LastResultPreview != null)
                LastResultPreview.HidePreview();

        }

        public override void Event_OnTimer_StartNextDraw()
        {
        }


        /// <summary>
        /// Handles the action of the error dialog. Ethernet and Server go to Login, Danger reloads
        /// the current scene, and every other category only closes the dialog. The dialog is closed
        /// in every case, because LoadScene completes later in the frame.
        /// </summary>
        public void OnSystemError_Handler(ErrorCategory errorCategory)
        {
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
                    break;
                case ErrorCategory.Printer:
                    break;
                case ErrorCategory.Password:
                    break;
                case ErrorCategory.Update:
                    break;
                case ErrorCategory.Gift:
                    break;
                case ErrorCategory.Settings:
                    break;
                default:
                    break;
            }
            _ErrorDialog.CloseError();
        }

        /// <summary>
        /// Ticket, Log and Reports all open the same ticket details scene, and each is ignored
        /// while input is locked.
        /// </summary>
        public void ToolsBtnClick_Ticket()
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }
            SceneManager.LoadScene(Static_FixedVariable.SceneName_TicketDetails);
        }

        public void ToolsBtnClick_Settings()
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }
            SceneManager.LoadScene(Static_FixedVariable.SceneName_Settings);
        }

        public void ToolsBtnClick_Log()
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }
            SceneManager.LoadScene(Static_FixedVariable.SceneName_TicketDetails);
        }

        public void ToolsBtnClick_Password()
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }
            SceneManager.LoadScene(Static_FixedVariable.scene_Password);
        }

        public void ToolsBtnClick_Reports()
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }
            SceneManager.LoadScene(Static_FixedVariable.SceneName_TicketDetails);
        }

        /// <summary>
        /// Opens the claim window in claim mode. If the ticket field is empty or not a number, the
        /// window opens with nothing filled in. If it holds a number, that number goes into the
        /// window's barcode field, ClaimProcess runs, and the ticket field is cleared.
        /// </summary>
        public void ToolsBtnClick_Claim()
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }

            if (_claimWindow != null)
                _claimWindow.ClaimButton.gameObject.SetActive(true);

            if (_claimWindow != null)
                _claimWindow.CancelButton.gameObject.SetActive(false);

            _claimWindow._PopupMessageBox.txtMessage.text = string.Empty;
            int TicketNo = 0;

            // TryParse leaves TicketNo at 0 for empty or non-numeric text, and 0 is treated as no
            // ticket entered.
            Int32.TryParse(_txtTicketNo.text.Trim(), out TicketNo);

            if (TicketNo == 0)
            {
                if (_claimWindow != null)
                    _claimWindow.ToggleWindow(true);
                return;
            }


            if (_claimWindow != null)
                _claimWindow.ToggleWindow(true);

            
            // The number is written back in canonical form before ClaimProcess reads the field;
            // for example, " 0123 " becomes "123".
            _claimWindow._BarcodeField.text = TicketNo.ToString();
            _claimWindow.ClaimProcess();
            _txtTicketNo.text = string.Empty;

        }

        /// <summary>
        /// Follows ToolsBtnClick_Claim, but shows the cancel button instead and runs CancelProcess
        /// on the entered ticket.
        /// </summary>
        public void ToolsBtnClick_Cancel()
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }

            if (_claimWindow != null)
                _claimWindow.ClaimButton.gameObject.SetActive(false);

            if (_claimWindow != null)
                _claimWindow.CancelButton.gameObject.SetActive(true);

            _claimWindow._PopupMessageBox.txtMessage.text = string.Empty;

            int TicketNo = 0;

            Int32.TryParse(_txtTicketNo.text.Trim(), out TicketNo);

            if (TicketNo == 0)
            {
                if (_claimWindow != null)
                    _claimWindow.ToggleWindow(true);
                return;
            }


            if (_claimWindow != null)
                _claimWindow.ToggleWindow(true);

            _claimWindow._BarcodeField.text = TicketNo.ToString();
            _claimWindow.CancelProcess();
            _txtTicketNo.text = string.Empty;
        }

        /// <summary>
        /// When the advance panel is already active this resets its selection; otherwise it shows
        /// the panel and loads its data.
        /// </summary>
        public void ButtonClick_Advance()
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }

            if (advanceController == null)
            {
                return;
            }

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
        /// Posts the board and starts the spin at once, without the timer. Unlike ButtonClick_Bet,
        /// there is no betting-window or minimum-total check, but there is an optional single-card
        /// rule. The per-card limits use Quantity with MinBetQuantity and MaxBetQuantity. Input
        /// stays locked until Event_OnResultSpinCompleted.
        /// </summary>
        public void ButtonClick_ManualSpin()
        {
            if (!ManualSpinGame)
            {
                return;
            }

            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }

            var _RequestValue = _CardList.Where(x => x.FinalQnty > 0).Sum(s => s.FinalQnty);

            if (_RequestValue < 1)
            {
                _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_PlaceYourBetPlz, ErrorSeverity.Warning);
                return;
            }

            //With manual spin, we don't required to check min bet amount.

            bool processSingleItem;

            processSingleItem = _CardList.FirstOrDefault().RestrictToSingleItem;

            if (processSingleItem == true)
            {
                // When the rule is set on the first card, only one card may hold a quantity; a
                // second placed card shows a popup and stops.
                if (_CardList.Where(d => d.Quantity > 0).ToList().Count > 1)
                {
                    _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_SingleItemAllowed, ErrorSeverity.Warning);
                    return;
                }
            }

            // Checks Quantity against the per-chance minimum from settings, whereas
            // ButtonClick_Bet uses fixed minimums on FinalQnty.
            if (_CardList.Where(d => d.Quantity > 0).ToList().Exists(x => x.Quantity < Static_SettingsVariable.MinBetQuantity(x.ChanceType)))
            {
                _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_LimitLow, ErrorSeverity.Warning);
                return;
            }

            // The balance is compared with the FinalQnty total, while the limits above and below
            // use Quantity.
            if (_RequestValue > Static_RuntimeVariable.Retailer_Data.Balance)
            {
                _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_LowBalance, ErrorSeverity.Warning);
                return;
            }

            if (_CardList.Where(d => d.Quantity > 0).ToList().Exists(x => x.Quantity > Static_SettingsVariable.MaxBetQuantity(x.ChanceType)))
            {
                _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_LimitExceeded, ErrorSeverity.Warning);
                return;
            }

            TicketPost_Request objReqData = new TicketPost_Request
            {
                AccessCode = Static_RuntimeVariable.Common_Request.AccessCode,
                AuthToken = Static_RuntimeVariable.Common_Request.AuthToken,
                AutoClaim = true,
                GameTypeID = Static_RuntimeVariable.Draw_Data.GameTypeID,
                RetailerID = Static_RuntimeVariable.Retailer_Data.ID,
                Details = _CardList.Where(x => x.FinalQnty > 0).ToList().Select(y => new TicketPost_Request.TicketDetails
                {
                    ChanceID = y.ChanceType,
                    Item = y.Item,
                    Point = y.FinalQnty
                }).ToList(),
                TotalAmount = _RequestValue,
                GameIDLists = null
            };

            Static_RuntimeVariable.RepeatCardData.Clear();
            Static_RuntimeVariable.RepeatCardData.AddRange(objReqData.Details.Select(p => new TicketPost_Request.TicketDetails
            {
                Item = p.Item,
                ChanceID = p.ChanceID,
                Point = p.Point
            }).ToList());


            if (_BetInProgress) // Restrict continuous click on bot_bet button
            {
                _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_BetInProgress, ErrorSeverity.Danger);
                return;
            }

            // Both flags are set before the animation starts, so no other input is taken while the
            // post and the spin run.
            _BetInProgress = true;
            Static_RuntimeVariable.LockUserInput = true;

            // LCard deals using the item of the first placed card. Other games start the normal
            // spin animation right away, before the result has arrived.
            if (Static_RuntimeVariable.SelectedGameType == GameType.LCard)
            {
                if (LCardWindow != null)
                    LCardWindow.StartDeal(_CardList.Where(x => x.Quantity > 0).FirstOrDefault().Item);
            }
            else
            {
                Event_OnTimer_StartSpin();
            }

            // Result_Data is cleared so the spin cannot pick up the previous round's result;
            // PostBetDetails fills it from the reply.
            Static_RuntimeVariable.Result_Data = null;
            StartCoroutine(PostBetDetails(objReqData, false));
        }

        /// <summary>
        /// Switches 4D between two rate tables. With IsTwo every card's multiplier is 2. Otherwise
        /// chances 1 to 10 get 2, 2, 4, 4, 6, 8, 8, 10, 20, 40, and the labels show ten times those
        /// values, 20 to 400. It finds cards with FindObjectsOfType including inactive ones, so
        /// cards outside _CardList change too, and then refreshes the totals.
        /// </summary>
        public void MarketRateChange(bool IsTwo)
        {
            if (IsTwo)
            {
                txtMarket_1.text = 2.ToString();
                txtMarket_2.text = 2.ToString();
                txtMarket_3.text = 2.ToString();
                txtMarket_4.text = 2.ToString();
                txtMarket_5.text = 2.ToString();
                txtMarket_6.text = 2.ToString();
                txtMarket_7.text = 2.ToString();
                txtMarket_8.text = 2.ToString();
                txtMarket_9.text = 2.ToString();
                txtMarket_10.text = 2.ToString();
                FindObjectsOfType<PlayCards>(true).ToList().ForEach(x => x.QntyMultiplier = 2);
                UpdateTotalText();
            }
            else
            {
                #region 4D Market

                txtMarket_1.text = 20.ToString();
                txtMarket_2.text = 20.ToString();
                txtMarket_3.text = 40.ToString();
                txtMarket_4.text = 40.ToString();
                txtMarket_5.text = 60.ToString();
                txtMarket_6.text = 80.ToString();
                txtMarket_7.text = 80.ToString();
                txtMarket_8.text = 100.ToString();
                txtMarket_9.text = 200.ToString();
                txtMarket_10.text = 400.ToString();

                FindObjectsOfType<PlayCards>(true).ToList().Where(d => d.ChanceType == 1).ToList().ForEach(x => x.QntyMultiplier = 2);
                FindObjectsOfType<PlayCards>(true).ToList().Where(d => d.ChanceType == 2).ToList().ForEach(x => x.QntyMultiplier = 2);
                FindObjectsOfType<PlayCards>(true).ToList().Where(d => d.ChanceType == 3).ToList().ForEach(x => x.QntyMultiplier = 4);
                FindObjectsOfType<PlayCards>(true).ToList().Where(d => d.ChanceType == 4).ToList().ForEach(x => x.QntyMultiplier = 4);
                FindObjectsOfType<PlayCards>(true).ToList().Where(d => d.ChanceType == 5).ToList().ForEach(x => x.QntyMultiplier = 6);
                FindObjectsOfType<PlayCards>(true).ToList().Where(d => d.ChanceType == 6).ToList().ForEach(x => x.QntyMultiplier = 8);
                FindObjectsOfType<PlayCards>(true).ToList().Where(d => d.ChanceType == 7).ToList().ForEach(x => x.QntyMultiplier = 8);
                FindObjectsOfType<PlayCards>(true).ToList().Where(d => d.ChanceType == 8).ToList().ForEach(x => x.QntyMultiplier = 10);
                FindObjectsOfType<PlayCards>(true).ToList().Where(d => d.ChanceType == 9).ToList().ForEach(x => x.QntyMultiplier = 20);
                FindObjectsOfType<PlayCards>(true).ToList().Where(d => d.ChanceType == 10).ToList().ForEach(x => x.QntyMultiplier = 40);
                UpdateTotalText();
                #endregion
            }
        }

        public void ButtonClick_Market()
        {
            MarketRateChange(false);
        }

        /// <summary>
        /// Moves one tab up or down and wraps around. With 3 pages, up from 0 goes to 2 and down
        /// from 2 goes to 0.
        /// </summary>
        public void TabPageChange(bool isUp)
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }

            if (tabControl == null)
            {
                return;
            }

            if (isUp)
            {
                if (tabControl.selectedIndex == 0)
                {
                    tabControl.ButtonMouseClick(tabControl.TabPageCount - 1);
                }
                else
                {
                    tabControl.ButtonMouseClick(tabControl.selectedIndex - 1);
                }
            }
            else
            {
                if ((tabControl.selectedIndex + 1) >= tabControl.TabPageCount)
                {
                    tabControl.ButtonMouseClick(0);
                }
                else
                {
                    tabControl.ButtonMouseClick(tabControl.selectedIndex + 1);
                }
            }
        }
        #endregion

        #region Multi Series

        /// <summary>
        /// Rebuilds the selected series list from the toggles, ignoring the passed value, and
        /// copies the focused board onto the selected series. A toggle whose name ends in "07" adds
        /// chance 7. CheckAll is ticked only when exactly 10 toggles are on, through
        /// SetIsOnWithoutNotify so MultiSeriesAll_Changed does not run again.
        /// </summary>
        public void MultiSeriesCheck_Changed(bool value)
        {
            var MultiSeriesSelectedCB = MultiSeriesCheckbox.Where(x => x.isOn).ToList();

            MultiSeries_SelectedList.Clear();

            foreach (var item in MultiSeriesSelectedCB)
            {
                MultiSeries_SelectedList.Add(Convert.ToInt32(item.name.Substring(item.name.Length - 2, 2)));
            }

            // CopyBoardToBoard does not read MultiSeries_Selected, so setting the flag after the
            // copy does not change this pass.
            CopyBoardToBoard();

            if (MultiSeriesSelectedCB.Count >= 1)
            {
                MultiSeries_Selected = true;
            }
            else
            {
                MultiSeries_Selected = false;
            }

            if (MultiSeriesSelectedCB.Count == 10)
            {
                if (CheckAll != null)
                {
                    CheckAll.SetIsOnWithoutNotify(true);
                }
            }
            else
            {
                if (CheckAll != null)
                {
                    CheckAll.SetIsOnWithoutNotify(false);
                }
            }
        }

        /// <summary>
        /// Tells the keyboard controller which board is shown and sets the focused chance to the
        /// tab index plus one; for example, tab 2 is chance 3.
        /// </summary>
        public void Tabpage_Changed()
        {
            FindObjectOfType<GameKeyboardController>().ChangeBoardType(tabControl.selectedIndex);
            MultiSeries_FocusedChance = tabControl.selectedIndex + 1;
        }

        /// <summary>
        /// Makes the selected series mirror the focused chance. Every placed card outside the
        /// focused chance is zeroed, including cards in series that are not selected. Then each
        /// focused card's quantity is set on selected-series cards whose Item has the same
        /// characters at positions 2 and 3. Example: focused "1234" at 10 sets 10 on any selected
        /// card whose Item also has "34" there. Items must be at least four characters long.
        /// </summary>
        private void CopyBoardToBoard()
        {
            //Step 1 : Find all the item in the board the focused list.
            var focusedList = _CardList.Where(x => x.Quantity > 0 && x.ChanceType == MultiSeries_FocusedChance).ToList();

            //Step 2 : clear all the value from others list.
            _CardList.Where(x => x.Quantity > 0 && x.ChanceType != MultiSeries_FocusedChance).ToList().ForEach(x => x.SetQuantity(0));

            //Step 3 : loop thru all the focused list.
            foreach (var item in focusedList)
            {
                //check any existing value in others chance types ?
                _CardList.Where(x => x.Item.Substring(2, 2) == item.Item.Substring(2, 2) && MultiSeries_SelectedList.Contains(x.ChanceType)).Where(f => f.ChanceType != MultiSeries_FocusedChance).ToList().ForEach(d => d.SetQuantity(item.Quantity));
            }

            UpdateTotalText();
        }

        /// <summary>
        /// Sets all series toggles without firing their handlers, then recomputes the selection
        /// once.
        /// </summary>
        public void MultiSeriesAll_Changed(bool value)
        {
            MultiSeriesCheckbox.ToList().ForEach(d => d.SetIsOnWithoutNotify(value));
            MultiSeriesCheck_Changed(false);
        }

        /// <summary>
        /// Copies only while a series is selected; with none selected, the other chances keep their
        /// values.
        /// </summary>
        public void MultiInput_CopyBoard()
        {
            if (MultiSeries_Selected)
            {
                CopyBoardToBoard();
            }
        }

        /// <summary>
        /// Runs only while the family toggle is on. Static_Function.FindFamilyItem returns family
        /// codes for the last two characters of Item. value is set on each card whose two
        /// characters at that same position are among those codes. On 4D only the focused chance
        /// changes; other games change matching cards of every chance type.
        /// </summary>
        public void CopyBoardToFamily(string Item, int chanceID, int value)
        {
            if (!checkFamily.isOn)
            {
                return;
            }

            string[] FamilyList = Static_Function.FindFamilyItem(Item.Substring(Item.Length - 2, 2));

            if (Static_RuntimeVariable.SelectedGameType == GameType.G4D)
            {
                _CardList.Where(x => FamilyList.Contains(x.Item.Substring(Item.Length - 2, 2)) && x.ChanceType == MultiSeries_FocusedChance).ToList().ForEach(x => x.SetQuantity(value));
            }
            else
            {
                _CardList.Where(x => FamilyList.Contains(x.Item.Substring(Item.Length - 2, 2))).ToList().ForEach(x => x.SetQuantity(value));
            }

            UpdateTotalText();
        }

        #endregion

        #region Go to Next Game

        /// <summary>
        /// Opens the 100D game scene whatever the current game is; like the other navigation
        /// buttons, it is ignored while input is locked.
        /// </summary>
        public void NavigateToGame()
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }
            SceneManager.LoadScene(Static_FixedVariable.SceneName_GM_100D);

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

        /// <summary>
        /// Reprints the ticket ID stored by PostBetDetails; only G100D posts update that ID.
        /// </summary>
        public void ReprintLastTicket()
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }

            int TicketID = Static_RuntimeVariable.G100D.LastTicketID;
            StartCoroutine(TicketInfoForReprint(TicketID));
        }

        /// <summary>
        /// Looks up the ticket by ID, then hands the reply to DetailsTicketForReprint, which
        /// fetches its lines and prints. A reply with Status false ends quietly, with no message.
        /// </summary>
        IEnumerator TicketInfoForReprint(int TicketID)
        {
            byte[] bodyData = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
            var AcceptReqURL = string.Format(Static_ServiceVariable.ServiceURL_RetailerTicketInfoByID, TicketID.ToString());

            using (UnityWebRequest www = UnityWebRequest.Get(AcceptReqURL))
            {
                www.certificateHandler = new AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
                www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
                www.downloadHandler = new DownloadHandlerBuffer();
                www.uploadHandler = new UploadHandlerRaw(bodyData);
                www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
                yield return www.SendWebRequest();
                if (www.error == null)
                {
                    var TicketData = JsonConvert.DeserializeObject<RetailerTicketList_Response>(www.downloadHandler.text);
                    if (!TicketData.Status)
                    {
                        yield break;
                    }
                    StartCoroutine(DetailsTicketForReprint(TicketData));
                }
                else
                {
                    if (www.isNetworkError)
                    {
                        _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet);
                    }
                    else
                    {
                        _ErrorDialog.ShowError(Static_FixedVariable.Message_TicketDetailsError, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload");
                    }
                }
            }
        }

        /// <summary>
        /// Fetches the lines of the first ticket in the lookup reply and prints them with the
        /// header values from that same entry. It passes true where PostBetDetails passes false.
        /// The lines carry Item and Point only, with no chance ID.
        /// </summary>
        IEnumerator DetailsTicketForReprint(RetailerTicketList_Response TicketData)
        {

            byte[] bodyData = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
            var AcceptReqURL = string.Format(Static_ServiceVariable.ServiceURL_RetailerTicketDetails, TicketData.datalist[0].TicketID.ToString());

            using (UnityWebRequest www = UnityWebRequest.Get(AcceptReqURL))
            {
                www.certificateHandler = new AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
                www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
                www.downloadHandler = new DownloadHandlerBuffer();
                www.uploadHandler = new UploadHandlerRaw(bodyData);
                www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
                yield return www.SendWebRequest();
                if (www.error == null)
                {
                    var ReturnData = JsonConvert.DeserializeObject<RetailerTicketDetails_Response>(www.downloadHandler.text);
                    if (!ReturnData.Status)
                    {
                        yield break;
                    }

                    // Point is converted to decimal to fit TicketDetails, the same type the
                    // printer receives from PostBetDetails.
                    var itemlist = ReturnData.datalist.Select(x => new TicketPost_Request.TicketDetails
                    {
                        Item = x.Item,
                        Point = Convert.ToDecimal(x.Point)
                    }).ToList();


                    var displayChanceData = true;

                    if (Static_RuntimeVariable.SelectedGameType == GameType.LCHorse)
                    {
                        //Modify Ticket data to find actual horse
                        itemlist.ForEach(x => x.Item = x.Item + "-" + Static_Function.GetHorseNameByResult(x.Item));
                        displayChanceData = false;
                    }

                    printController.PrintTicket(TicketData.datalist[0].GameName, TicketData.datalist[0].GameID, TicketData.datalist[0].DrawTime, TicketData.datalist[0].TicketTime, TicketData.datalist[0].SalePoint, itemlist, TicketData.datalist[0].TicketID.ToString(), true, displayChanceData);
                }
                else
                {
                    if (www.isNetworkError)
                    {
                        _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet);
                    }
                    else
                    {
                        _ErrorDialog.ShowError(Static_FixedVariable.Message_TicketDetailsError, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload");
                    }
                }
            }
        }

        /// <summary>
        /// Logs out through the service before leaving the scene.
        /// </summary>
        public void BackToLoginScene()
        {
            StartCoroutine(RetailerLogOut());
        }

        /// <summary>
        /// A reply without a request error clears the retailer data and auth token and loads Login,
        /// whatever the reply's status. A request error is only logged, and the user stays on this
        /// scene.
        /// </summary>
        IEnumerator RetailerLogOut()
        {
            byte[] bodyData = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
            var AcceptReqURL = Static_ServiceVariable.ServiceURL_RetailerLogout;

            using (UnityWebRequest www = UnityWebRequest.Get(AcceptReqURL))
            {
                www.certificateHandler = new AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
                www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
                www.downloadHandler = new DownloadHandlerBuffer();
                www.uploadHandler = new UploadHandlerRaw(bodyData);
                www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
                yield return www.SendWebRequest();
                if (www.error == null)
                {
                    var ReturnData = JsonConvert.DeserializeObject<ResponseBase>(www.downloadHandler.text);
                    Static_RuntimeVariable.Retailer_Data_clear();
                    Static_RuntimeVariable.Common_Request.AuthToken = string.Empty;
                    SceneManager.LoadScene(Static_FixedVariable.SceneName_Login);
                }
                else
                {
                    Debug.Log("Unable to load login. Reason" + www.error);
                }
            }
        }
        #endregion
    }
}
