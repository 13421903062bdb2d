/*
 * Plays an animated horse race in a UI window and finishes it on a result supplied from outside.
 * StartRace resets the track and the horses, then shows an entry window for about six seconds.
 * HorseRun then starts the animations, shuffles the per-horse curves, and launches HorseMovement
 * together with a half-second ScoreUpdate repeat that reorders the score cards. HorseMovement runs
 * a free phase of BeginSpinTime seconds and then expects Result to match one HorseID. It steers
 * that horse to the finish and the others short of it, shows the winner and hides the window.
 * Start must run first, because it records begin positions and builds the index-keyed position
 * dictionaries.
 */
using Assets.scripts.Games;
using Newtonsoft.Json;
using Static;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class HorseRace : MonoBehaviour
{
    [SerializeField]
    private List<Horses> HorseList;
    [SerializeField]
    private List<Animator> HorseList_Front;

    [SerializeField]
    float BeginSpinTime = 10f;

    [SerializeField]
    float EndSpinTime = 5f;

    [SerializeField]
    float HideWindowAfterSec = 3f;

    [SerializeField]
    private Animator RaceTrack;

    [SerializeField]
    private List<AnimationCurve> horseAnimationCurves;

    [SerializeField]
    private GameEventHandler EventCompleteListener;

    [SerializeField]
    private HorseFinishCapture horseFinishCapture;

    [SerializeField]
    private List<HorseScoreCard> ScoreCards;

    [SerializeField]
    private Animator EntryWindow;

    [SerializeField]
    private List<Sprite> HorseHeadImg;

    [SerializeField]
    private Image WinHorseImg;

    [SerializeField]
    private Text WinHorseName;

    [SerializeField]
    private Text WinHorseCode;

    [SerializeField]
    private Text DrawTimeLabel;

    [SerializeField]
    private GameObject WinnerPanel;

    private GameObject horseRaceWindow;

    private Vector3 raceTrackBeginPosition;

    private List<Vector3> HorsesBeginPosition = new List<Vector3>();

    [HideInInspector]
    public string Result;

    [HideInInspector]
    public string Multiply;

    private bool _IsSpin;

    private float timer;

    /// <summary>
    /// Local x of the finish line: horses run from StartPosition (+625) toward -625, so a lower x
    /// means further ahead.
    /// </summary>
    private int FinishPosition =  - 625;

    private int StartPosition = 625;

    private AudioSource audioSource;

    /// <summary>
    /// startPosition, stopPosition and stopPositionTemp are keyed by HorseList index;
    /// stopPositionTemp holds the final target chosen once Result is known.
    /// </summary>
    private Dictionary<int, Vector2> startPosition;

    private Dictionary<int, Vector2> stopPosition;

    private Dictionary<int, Vector2> stopPositionTemp;

    private void OnEnable()
    {
        this._IsSpin = false;
        this.audioSource = base.GetComponent<AudioSource>();
    }

    private void Start()
    {
        this.horseRaceWindow = base.gameObject;
        // The window hides itself at startup and only becomes visible again through StartRace.
        this.horseRaceWindow.SetActive(false);
        EntryWindow.gameObject.SetActive(false);
        // Begin positions are captured once here so that each StartRace can put the track and
        // horses back after a race has moved them.
        this.raceTrackBeginPosition = this.RaceTrack.transform.localPosition;
        this.HorsesBeginPosition.Clear();
        this.HorseList.ForEach((Horses x) =>
        {
            this.HorsesBeginPosition.Add(x.transform.localPosition);
        });
        this.startPosition = new Dictionary<int, Vector2>();
        this.stopPosition = new Dictionary<int, Vector2>();
        this.stopPositionTemp = new Dictionary<int, Vector2>();
        for (int i = 0; i < this.HorseList.Count; i++)
        {
            // The y coordinate comes from each horse's current position, so movement is purely
            // horizontal and every horse keeps its lane.
            this.startPosition[i] = new Vector2(this.StartPosition, this.HorseList[i].transform.localPosition.y);
            this.stopPosition[i] = new Vector2(this.FinishPosition, this.HorseList[i].transform.localPosition.y);
            this.stopPositionTemp[i] = new Vector2(this.FinishPosition, this.HorseList[i].transform.localPosition.y);
        }
    }

    private IEnumerator EntryWindowShow()
    {
        EntryWindow.gameObject.SetActive(true);
        EntryWindow.SetTrigger("start");
        yield return new WaitForSeconds(5f);
        HorseList_Front.ForEach(x =>
        {
            x.SetBool("run", true);
        });
        yield return new WaitForSeconds(1f);
        HorseList_Front.ForEach(x =>
        {
            x.SetBool("run", false);
        });
        EntryWindow.gameObject.SetActive(false);
        // The race itself begins only after the entry window's waits, so HorseRun runs about six
        // seconds after StartRace.
        HorseRun();
    }

    public void StartRace()
    {
        // horseRaceWindow is assigned in Start; this covers a StartRace call that arrives before
        // Start has run.
        if (this.horseRaceWindow == null)
        {
            this.horseRaceWindow = base.gameObject;
        }
        this.RaceTrack.gameObject.SetActive(false);
        this.HorseList.ForEach(delegate (Horses x)
        {
            x.gameObject.SetActive(false);
        });
        this.RaceTrack.gameObject.transform.localPosition = this.raceTrackBeginPosition;
        // ii walks HorsesBeginPosition in the same order the positions were added in Start, so
        // each horse gets back its own start point.
        int ii = 0;
        if (DrawTimeLabel != null)
        {
            // DrawTime is shown in 12-hour form with seconds and AM/PM, e.g. "Draw Time: 03:15:00
            // PM".
            DrawTimeLabel.text = "Draw Time: " + Static_RuntimeVariable.Draw_Data.DrawTime.ToString("hh:mm:ss tt");
        }
        this.HorseList.ForEach(delegate (Horses x)
        {
            x.transform.localPosition = this.HorsesBeginPosition[ii++];
        });
        WinnerPanel.SetActive(false);

        this.horseRaceWindow.SetActive(true);
        StartCoroutine(EntryWindowShow());
    }

    private void HorseRun()
    {
        this.RaceTrack.gameObject.SetActive(true);
        this.HorseList.ForEach(delegate (Horses x)
        {
            x.gameObject.SetActive(true);
        });
        this.RaceTrack.SetTrigger("start");
        this.HorseList.ForEach(delegate (Horses x)
        {
            x.Run();
        });
        horseFinishCapture.gameObject.SetActive(true);
        horseFinishCapture.ResetPreview();
        // The curves are reshuffled each race, so a horse index gets a different pace profile
        // every time. The list needs at least as many entries as HorseList, because HorseMovement
        // indexes it by horse index.
        horseAnimationCurves = horseAnimationCurves.OrderBy(x => UnityEngine.Random.value).ToList();
        for (int i = 0; i < this.HorseList.Count; i++)
        {
            // The end phase of the previous race overwrote stopPosition, so the targets are reset
            // to the finish line before the free phase reuses them.
            this.stopPosition[i] = new Vector2(this.FinishPosition, this.HorseList[i].transform.localPosition.y);
            this.stopPositionTemp[i] = new Vector2(this.FinishPosition, this.HorseList[i].transform.localPosition.y);
        }
        this.timer = 0f;
        this._IsSpin = true;
        // Result is cleared here and must be written by outside code before the BeginSpinTime
        // phase ends; otherwise the no-result branch runs.
        this.Result = string.Empty;
        base.StartCoroutine(HorseMovement());
        // ScoreUpdate first runs 0.5 s after the start and then every 0.5 s until HorseMovement
        // cancels it after the end phase.
        InvokeRepeating("ScoreUpdate", 0.5f, 0.5f);
    }

    private IEnumerator HorseMovement()
    {
        this.audioSource.PlayOneShot(this.audioSource.clip);
        // Both phases evaluate the curves against this total, so with the defaults 10 and 5 the
        // free phase covers curve time 0 to 10/15 ≈ 0.67. Each horse is placed at that curve value
        // of the way from +625 to -625.
        float Totaltime = this.BeginSpinTime + this.EndSpinTime;
        // Each pass advances by one frame (yield return 0); the loop also stops early if _IsSpin
        // is cleared.
        while (this._IsSpin & this.timer < this.BeginSpinTime)
        {
            this.timer += Time.deltaTime;
            for (int i = 0; i < this.HorseList.Count; i++)
            {
                this.HorseList[i].transform.localPosition = Vector2.Lerp(this.startPosition[i], this.stopPosition[i], this.horseAnimationCurves[i].Evaluate(this.timer / Totaltime));
            }
            yield return 0;
        }
        // The pre-spin event fires before Result is checked, giving listeners the moment between
        // the two phases.
        this.EventCompleteListener.Event_OnPreSpinCompleted();
        if (string.IsNullOrEmpty(this.Result))
        {
            // Clearing _IsSpin skips the end-phase loop entirely, so the race goes straight to
            // cleanup and the window still hides.
            this._IsSpin = false;
            this.EventCompleteListener.Event_OnNoResultFoundError();
        }
        else
        {
            for (int j = 0; j < this.HorseList.Count; j++)
            {
                if (this.HorseList[j].HorseID == this.Result)
                {
                    this.stopPositionTemp[j] = new Vector2(this.FinishPosition, this.HorseList[j].transform.localPosition.y);
                }
                else
                {
                    // Every non-winning horse gets a random stopping x in the -250 to -350 range,
                    // well behind the -625 finish.
                    this.stopPositionTemp[j] = new Vector2(UnityEngine.Random.Range(-250, -350), this.HorseList[j].transform.localPosition.y);
                }
            }
        }
        this.timer = 0f;
        while (this._IsSpin & this.timer < this.EndSpinTime)
        {
            this.timer += Time.deltaTime;
            for (int k = 0; k < this.HorseList.Count; k++)
            {
                // The intermediate target slides from the horse's current x to its final x by
                // timer/EndSpinTime, reaching the final x when the phase ends. The horse is then
                // lerped toward it by the curve evaluated at timer/Totaltime, which is 0 to 5/15 ≈
                // 0.33 with the defaults, so each frame closes only part of the gap.
                this.stopPosition[k] = new Vector2(Mathf.Lerp(this.HorseList[k].transform.localPosition.x, this.stopPositionTemp[k].x, this.timer / this.EndSpinTime), this.HorseList[k].transform.localPosition.y);
                this.HorseList[k].transform.localPosition = Vector2.Lerp(this.HorseList[k].transform.localPosition, this.stopPosition[k], this.horseAnimationCurves[k].Evaluate(this.timer / Totaltime));
            }
            yield return 0;
        }
        this.EventCompleteListener.Event_OnResultSpinCompleted();
        if (this.audioSource.isPlaying)
        {
            this.audioSource.Stop();
        }
        base.CancelInvoke("ScoreUpdate");
        // Resetting the trigger keeps a leftover "start" from firing the track animation again
        // before the next HorseRun.
        this.RaceTrack.ResetTrigger("start");
        this.HorseList.ForEach(delegate (Horses x)
        {
            x.Idle();
        });
        // Result is treated as a 1-based horse number that indexes HorseHeadImg; with no result
        // there is no winner to show, and the window is still hidden.
        if (!string.IsNullOrEmpty(this.Result))
        {
            this.WinHorseImg.sprite = this.HorseHeadImg[Convert.ToInt16(this.Result) - 1];
            this.WinHorseName.text = Static_Function.GetHorseNameByResult(this.Result);
            this.WinHorseCode.text = this.Result;
            this.WinnerPanel.SetActive(true);
        }
        // Hiding is scheduled on both paths, with or without a winner.
        StartCoroutine(this.HideWindow());
    }

    public IEnumerator HideWindow()
    {
        yield return new WaitForSeconds(this.HideWindowAfterSec);
        this.horseRaceWindow.SetActive(false);
        this.horseFinishCapture.HidePreview();
    }

    private void ScoreUpdate()
    {
        // Sorting by ascending x puts the horse furthest toward the finish at index 0, which
        // becomes that card's sibling index.
        List<Horses> horsePosition = this.HorseList.OrderBy(h => h.transform.position.x).ToList();
        for (int i = 0; i < horsePosition.Count; i++)
        {
            // Cards are matched by HorseCode equal to HorseID; a horse without a card is skipped.
            HorseScoreCard horseScoreCard = this.ScoreCards.Where(x => x.HorseCode == horsePosition[i].HorseID).FirstOrDefault();
            // Sibling order is changed only when a rank actually differs, so an unchanged layout
            // is left alone.
            if (horseScoreCard != null && horseScoreCard.Position != i)
            {
                horseScoreCard.transform.SetSiblingIndex(i);
                horseScoreCard.Position = i;
            }
        }
    }
}

/// <summary>
/// Score card for one horse in the live ranking; Position mirrors its sibling index so
/// HorseRace.ScoreUpdate can tell when to move it.
/// </summary>
public class HorseScoreCard : MonoBehaviour
{
    [SerializeField]
    private Sprite[] HorseImages;

    [SerializeField]
    private Image HorseImage;

    [SerializeField]
    private Text txtHorseCode;

    [SerializeField]
    private Text txtHorseName;

    [SerializeField]
    private Image horseColor;

    public string HorseCode;

    public int Position = 0;

    private void OnEnable()
    {
        try
        {
            // HorseCode is read as a 1-based number that indexes HorseImages. A non-numeric or
            // out-of-range code throws, the catch below logs it, and the remaining fields stay
            // unset.
            this.HorseImage.sprite = this.HorseImages[Convert.ToInt16(this.HorseCode) - 1];
            this.horseColor.color = Static_Function.LCHorseColorByResult(this.HorseCode);
            this.txtHorseName.text = Static_Function.GetHorseNameByResult(this.HorseCode);
            this.txtHorseCode.text = this.HorseCode;
            // Position starts from the current layout order, so the first ScoreUpdate moves only
            // cards whose rank differs.
            this.Position = base.transform.GetSiblingIndex();
        }
        catch (Exception)
        {
            Debug.Log("scorecard issue");
        }
    }
}
/// <summary>
/// Wraps the horse's Animator "run" flag. The animator is fetched in OnEnable as well as Start, so
/// Run and Idle work as soon as the object is enabled, even before Start.
/// </summary>
[RequireComponent(typeof(Animator))]
public class Horses : MonoBehaviour
{
    public string HorseName;

    public string HorseID;

    private Animator animator;

    public void Run()
    {
        this.animator.SetBool("run", true);
    }

    public void Idle()
    {
        this.animator.SetBool("run", false);
    }

    private void Start()
    {
        this.animator = base.GetComponent<Animator>();
    }

    private void OnEnable()
    {
        this.animator = base.GetComponent<Animator>();
    }
}
