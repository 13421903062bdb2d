/*
 * Runs the on-screen countdown to a draw and fires the round's timed cues. StartTimer seeds the
 * remaining seconds from the gap between the draw time and the supplied current time, resets the
 * one-shot flags and starts a once-a-second clock label. Update then lowers the count by frame
 * time, colours the progress widgets, and calls EventCompleteListener for last chance, no more
 * bets, start spin and two result-collection cues, each once as the count passes through its
 * one-second window. G100D rounds use different windows from other game types, and IsTimerRunning
 * and AllowBet let other code ask whether the draw is still ahead.
 */
using Assets.scripts.Games;
using System;
using Static;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.scripts.Timer
{
    [RequireComponent(typeof(AudioSource))]
    public class HealthBar : MonoBehaviour
    {
        public DateTime DrawTime { get; set; }
        private void Start()
        {
            // Without retailer data the scene is left at once and the audio source is never
            // fetched, so StartTimer skips its sound.
            if (Static_RuntimeVariable.Retailer_Data == null)
            {
                EventCompleteListener.Event_BackToSelectionScene();
                return;
            }
            _startPositionTimerBg = new Vector3(-43.5f, 0, 0);
            _targetPositionTimerBg = new Vector3(-380, 0, 0);
            audioSource = GetComponent<AudioSource>();
        }
        public void StartTimer(DateTime drawTime, DateTime CurrentTime)
        {
            txtTimeLeft.enabled = true;
            txtDrawTime.enabled = true;

            txtDrawTime.text = drawTime.ToString("hh:mm:ss tt");
            // Whole seconds to the draw, rounded down: a 45.7 s gap starts at 45. A draw already
            // past gives a negative start, which Update still counts down to -22.
            _TimeLeft = Mathf.Floor(Convert.ToSingle((drawTime - CurrentTime).TotalSeconds));
            _CurrentTimeLocal = CurrentTime;
            // Cancelling first keeps repeated StartTimer calls from stacking clocks; the new clock
            // ticks immediately and then every second, advancing a local copy of the supplied time
            // rather than reading the device clock.
            CancelInvoke(nameof(UpdateCurrentTime));
            InvokeRepeating(nameof(UpdateCurrentTime), 0, 1);
            // The starting count is the full mark for the fill; when the draw is under a second
            // away it is 0, and the float divisions in Update then give infinity or NaN instead of
            // throwing.
            _CountdownStartedFrom = _TimeLeft;
            _movementTimeTimerBg = 0;

            // The bar's range runs from the starting count, truncated to int, down to 0.
            if (progressBar != null)
                progressBar.Maximum = (int)_CountdownStartedFrom;
            if (progressBar != null)
                progressBar.Minimum = 0;

            if (CircularProgress != null)
                CircularProgress.fillAmount = 0f;

            // Clearing the flags lets every cue fire again in the new round.
            _LastChanceTriggered = false;
            _NoMoreBetTriggered = false;
            _CollectResultTriggered = false;
            _CollectResultSecondTriggered = false;
            _StartSpinTriggered = false;

            if (audioSource != null)
                audioSource.PlayOneShot(ClipPlaceBet);

            // The countdown is already running at this point; without retailer data only the info
            // labels are left unchanged.
            if (Static_RuntimeVariable.Retailer_Data == null)
                return;

            txtGameId.text = Static_RuntimeVariable.Draw_Data.GameID.ToString();
            txtRetailerName.text = Static_RuntimeVariable.Retailer_Data.Code;
            txtRetailerBalance.text = Static_RuntimeVariable.Retailer_Data.Balance.ToString();
            txtVersionInfo.text = "Version: " + Static_FixedVariable.AppVersionID.ToString();
        }
        private void UpdateCurrentTime()
        {
            // Each tick adds one second to the seeded time and shows it as day/month/year with a
            // 12-hour clock.
            _CurrentTimeLocal = _CurrentTimeLocal.AddSeconds(1);
            txtCurrentTime.text = _CurrentTimeLocal.ToString("dd/MM/yy hh:mm:ss tt");
        }
        /// <summary>
        /// The countdown runs until 22 seconds past the draw, so the post-draw result cues can
        /// fire, G100D's second one at 21 included.
        /// </summary>
        private void Update()
        {
            if (_TimeLeft > -22f)
            {
                // Time.deltaTime is scaled by Time.timeScale, so the count matches real seconds
                // only at a scale of 1; it goes negative after the draw.
                _TimeLeft -= 1f * Time.deltaTime;
                _movementTimeTimerBg += Time.deltaTime / _CountdownStartedFrom;

                if (progressBar != null)
                    progressBar.Current = (int)_TimeLeft;

                if (CircularProgress != null)
                {
                    // Fraction left, e.g. 20 of 60 seconds gives 0.33 and yellow; above 0.5 is
                    // green, 0.3 or below red. Image clamps fillAmount to 0..1, so negative counts
                    // after the draw show an empty ring.
                    CircularProgress.fillAmount = _TimeLeft / _CountdownStartedFrom;

                    if (CircularProgress.fillAmount > 0.5)
                        CircularProgress.color = GreenColor;
                    else if (CircularProgress.fillAmount > 0.3)
                        CircularProgress.color = YellowColor;
                    else
                        CircularProgress.color = RedColor;
                }
                #region AndarBahar
                if (Static_RuntimeVariable.SelectedGameType == GameType.Andar_Bahar && progressBar != null)
                {
                    // Andar Bahar colours by absolute seconds rather than fraction: 16 and up
                    // green, 6 up to 16 yellow, above 0 red, and white from the draw on.
                    if (_TimeLeft >= 16)
                    {
                        progressBar.timerText.color = GreenColor;
                        progressBar.mask.color = GreenColor;
                    }
                    else if (_TimeLeft >= 6)
                    {
                        progressBar.timerText.color = YellowColor;
                        progressBar.mask.color = YellowColor;
                    }
                    else if (_TimeLeft > 0)
                    {
                        progressBar.timerText.color = RedColor;
                        progressBar.mask.color = RedColor;
                    }
                    else
                    {
                        progressBar.timerText.color = Color.white;
                        progressBar.mask.color = Color.white;
                    }
                }
                #endregion 

                #region LastChance
                // Each cue fires in the first frame inside its open one-second window, then its
                // flag blocks repeats; a frame longer than a second can step over a window and
                // skip that cue for the round.
                if (!_LastChanceTriggered && _TimeLeft > 15f && _TimeLeft < 16f)
                {
                    EventCompleteListener.Event_OnTimer_LastChance();
                    audioSource.PlayOneShot(ClipLastChance);
                    _LastChanceTriggered = true;
                }
                #endregion

                // G100D stops bets at 10 to 11 s before the draw and collects results at 17 to 18
                // s and 21 to 22 s after it; other types use 5 to 6 s before, and 2 to 3 s and 4
                // to 5 s after.
                if (Static_RuntimeVariable.SelectedGameType == GameType.G100D)
                {
                    if (!_NoMoreBetTriggered && _TimeLeft > 10f && _TimeLeft < 11f)
                    {
                        EventCompleteListener.Event_OnTimer_NoMoreBet();
                        audioSource.PlayOneShot(ClipNoMore);
                        _NoMoreBetTriggered = true;
                    }

                    if (!_CollectResultTriggered && _TimeLeft > -18f && _TimeLeft < -17f)
                    {
                        EventCompleteListener.Event_OnTimer_CollectResult();
                        _CollectResultTriggered = true;
                    }

                    if (!_CollectResultSecondTriggered && _TimeLeft > -22f && _TimeLeft < -21f)
                    {
                        EventCompleteListener.Event_OnTimer_CollectResultSecond();
                        _CollectResultSecondTriggered = true;
                    }
                }
                else
                {
                    if (!_NoMoreBetTriggered && _TimeLeft > 5f && _TimeLeft < 6f)
                    {
                        EventCompleteListener.Event_OnTimer_NoMoreBet();
                        audioSource.PlayOneShot(ClipNoMore);
                        _NoMoreBetTriggered = true;
                    }

                    if (!_CollectResultTriggered && _TimeLeft > -3f && _TimeLeft < -2f)
                    {
                        EventCompleteListener.Event_OnTimer_CollectResult();
                        _CollectResultTriggered = true;
                    }

                    if (!_CollectResultSecondTriggered && _TimeLeft > -5f && _TimeLeft < -4f)
                    {
                        EventCompleteListener.Event_OnTimer_CollectResultSecond();
                        _CollectResultSecondTriggered = true;
                    }
                }

                // Spin starts in the last second before the draw for every game type.
                if (!_StartSpinTriggered && _TimeLeft > 0f && _TimeLeft < 1f)
                {
                    EventCompleteListener.Event_OnTimer_StartSpin();
                    _StartSpinTriggered = true;
                }
            }

            // The label refresh runs every frame, even after the countdown stops, but updates the
            // text only once more than a second has accumulated.
            _frameTimer += Time.deltaTime;
            if (_frameTimer > 1)
            {
                // Shows one second less than the floored count: 45.3 left shows 44, and a value of
                // 0 or below shows blank.
                var value = Math.Floor(_TimeLeft) - 1;
                txtTimeLeft.text = value > 0 ? SecondToMinSec(value).ToString() : string.Empty;
                _frameTimer = 0;
            }
        }
        /// <summary>
        /// Converts to minutes and seconds with Convert.ToInt32 rounding; 125 becomes "02:05",
        /// while ShowOnlySecond returns the plain number "125".
        /// </summary>
        private string SecondToMinSec(double seconds)
        {
            if (ShowOnlySecond)
                return seconds.ToString();

            TimeSpan t = new TimeSpan(0, 0, Convert.ToInt32(seconds));

            return string.Format("{0:00}:{1:00}", (int)t.TotalMinutes, t.Seconds);
        }
        /// <summary>
        /// True only before the draw; between the draw and -22 s the countdown still runs but this
        /// returns false.
        /// </summary>
        public bool IsTimerRunning()
        {
            return _TimeLeft > 0;
        }
        /// <summary>
        /// Betting closes once the remaining seconds fall to the configured LastBetBeforeDrawTime
        /// or below.
        /// </summary>
        public bool AllowBet()
        {
            return _TimeLeft > Static_SettingsVariable.LastBetBeforeDrawTime;
        }
        public void RequestBalanceClick()
        {
            if (Static_RuntimeVariable.LockUserInput)
                return;
        }
        public void TimeSpanChangeClick()
        {
            if (Static_RuntimeVariable.LockUserInput)
                return;
        }
        public void RefreshBalance(decimal boardPoint = 0)
        {
            if (Static_RuntimeVariable.Retailer_Data == null)
                return;
            // Shows the balance minus points already on the board, floored at 0, with up to four
            // decimals and no trailing zeros: 150.50 minus 20 shows "130.5".
            txtRetailerBalance.text = Static_RuntimeVariable.Retailer_Data.Balance - boardPoint >= 0 ? (Static_RuntimeVariable.Retailer_Data.Balance - boardPoint).ToString("0.####") : "0";
        }
        #region Variables
        public Text txtRetailerName, txtDrawTime, txtRetailerBalance, txtTimeLeft, txtCurrentTime, txtGameId, txtVersionInfo;
        public ProgressBar progressBar;
        public GameObject TimerItem;
        public GameEventHandler EventCompleteListener;
        [SerializeField]
        public AudioClip ClipNoMore, ClipLastChance, ClipPlaceBet;
        [SerializeField]
        private Image CircularProgress;
        [SerializeField]
        private bool MoveProgress;
        [SerializeField]
        private Color GreenColor, RedColor, YellowColor;

        [SerializeField]
        private bool ShowOnlySecond;
        /// <summary>
        /// Seconds left to the draw, negative after it, and the starting count used as the full
        /// mark for the fills.
        /// </summary>
        private float _TimeLeft, _CountdownStartedFrom;
        private DateTime _CurrentTimeLocal;
        /// <summary>
        /// One-shot flags, one per cue, all cleared by StartTimer.
        /// </summary>
        private bool _LastChanceTriggered, _NoMoreBetTriggered, _CollectResultTriggered, _CollectResultSecondTriggered, _StartSpinTriggered;
        private float _frameTimer;
        private AudioSource audioSource;
        private Vector3 _startPositionTimerBg, _targetPositionTimerBg;
        private float _movementTimeTimerBg;
        #endregion
    }
}
