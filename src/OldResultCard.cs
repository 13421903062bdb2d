/*
 * Displays one past draw result on a card, writing text, picking a sprite, or filling ten text
 * slots from a list depending on the game type. Start sets whether the card's own background Image
 * is visible and, for the current result, sets an Animator flag. ShowResult is then called with
 * the result string, draw time, multiplier and an optional list. Whether the card is shown depends
 * on the global SelectedGameType, while the layout branch follows this card's own gameType field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Static;
using Models;

public class OldResultCard : MonoBehaviour
{
    [SerializeField]
    public Sprite[] resultImages;
    [SerializeField]
    public Image imgResult;
    [SerializeField]
    public Text txtDrawTime;
    [SerializeField]
    public Text txtMultiply;
    [SerializeField]
    public bool CurrentResult;
    [SerializeField]
    public Text ResultTextHorse;
    [SerializeField]
    public bool ShowBackground;
    /// <summary>
    /// These hold the last values passed to ShowResult, and Result feeds the sprite lookups.
    /// </summary>
    string Result, DrawTime, Multiply;
    public GameType gameType;

    [SerializeField]
    public Sprite[] resultImagesAonther;
    [SerializeField]
    public Image imgResultAnother;
    [SerializeField]
    public Text ResultText;
    [SerializeField]
    public Text ResultText2;
    [SerializeField]
    public Text ResultText3;
    [SerializeField]
    public Text ResultText4;
    [SerializeField]
    public Text ResultText5;
    [SerializeField]
    public Text ResultText6;
    [SerializeField]
    public Text ResultText7;
    [SerializeField]
    public Text ResultText8;
    [SerializeField]
    public Text ResultText9;
    [SerializeField]
    public Text ResultText10;

    public void Start()
    {
        Image img = GetComponent<Image>();
        if (img != null)
        {
            img.enabled = ShowBackground;
        }
        if (CurrentResult)
        {
            // When CurrentResult is set, this needs an Animator on the same object whose
            // controller has a bool named "CurrentResult".
            GetComponent<Animator>().SetBool("CurrentResult", true);
        }
    }

    public void ShowResult(string _Result, string _DrawTime, string _Multiply, List<string> resultDatas = null)
    {
        Result = _Result;
        DrawTime = _DrawTime;
        Multiply = _Multiply;

        // Because && binds tighter than ||, the card hides when the list is null for any game, or
        // when it is empty while the selected game is G100D. Callers for single-result games must
        // pass a non-null list, even an empty one, for the card to appear.
        if (resultDatas == null || resultDatas.Count == 0 && Static_RuntimeVariable.SelectedGameType == GameType.G100D)
        {
            gameObject.SetActive(false);
            return;
        }
        else
        {
            gameObject.SetActive(true);
        }

        txtDrawTime.text = DrawTime;
        // This branches on this card's gameType, not on the selected game; a type with no case
        // shows only the draw time.
        switch (gameType)
        {
            case GameType.Spin_to_Win:
            case GameType.Spin2WinTwist:
                ResultText.text = _Result.ToString();
                break;
            case GameType.Andar_Bahar:
            case GameType.DoubleTwist:
                ResultText.text = _Result.ToString();
                break;
            case GameType.Triple_Chance:
            case GameType.TripleTwist:
                // For example, "123" shows "123", then "23", then "3" on three lines, so the
                // result needs at least three characters.
                ResultText.text = _Result + Environment.NewLine + _Result.Substring(1, 2) + Environment.NewLine + _Result[2].ToString();
                break;
            case GameType.Amerikan_Roulette:
            case GameType.European_Roulette:
                ResultText.text = _Result;
                ResultText.color = Static_Function.RouletteColorByResult(_Result, false, true);
                break;
            case GameType.RouletteSpin:
                ResultText.text = _Result;
                ResultText.color = Static_Function.RouletteColorByResult(_Result, false);
                // RouletteSpin, and LCard below, blank the draw time written above.
                txtDrawTime.text = string.Empty;
                break;
            case GameType.Mini_Roulette:
                ResultText.text = _Result;
                ResultText.color = Static_Function.RouletteColorByResult(_Result, true);
                break;
            case GameType.Card_Joker:
                // Each sprite array must follow the order of its result list, since the list
                // position picks the sprite; a result missing from the list gives -1 and the array
                // access throws.
                int i = Static_ResultList.ResultList_12.IndexOf(Result);
                imgResult.sprite = resultImages[i];
                break;
            case GameType.Card_16:
            case GameType.Card16Twist:
                i = Static_ResultList.ResultList_16.IndexOf(Result);
                imgResult.sprite = resultImages[i];
                break;
            case GameType.Card_24:
                i = Static_ResultList.ResultList_24.IndexOf(Result);
                imgResult.sprite = resultImages[i];
                break;
            case GameType.Card_12Twist:
                i = Static_ResultList.ResultList_12Twist.IndexOf(Result);
                imgResult.sprite = resultImages[i];
                break;
            case GameType.Card52:
                i = Static_ResultList.ResultList_52.IndexOf(Result);
                imgResult.sprite = resultImages[i];
                break;
            case GameType.LC10:
                i = Static_ResultList.ResultList_LC10.IndexOf(Result);
                imgResult.sprite = resultImages[i];
                ResultText.text = _Result;
                break;
            case GameType.LC12:
                i = Static_ResultList.ResultList_LC12.IndexOf(Result);
                imgResult.sprite = resultImages[i];
                ResultText.text = _Result;
                break;
            case GameType.Card120:
                ResultText.text = _Result;
                break;
            case GameType.LCHorse:
                i = Static_ResultList.ResultList_LCHR.IndexOf(Result);
                imgResult.sprite = resultImages[i];
                ResultText.text = _Result;
                ResultTextHorse.text = Static_Function.GetHorseNameByResult(_Result);
                ResultText.color = Static_Function.LCHorseColorByResult(_Result);
                break;
            case GameType.LCard:
                i = Static_ResultList.ResultList_LCARD.IndexOf(Result);
                imgResult.sprite = resultImages[i];

                // The second image uses the result without its last two characters; a
                // five-character result, for example, looks up its first three in
                // ResultList_LCARD_Only and picks from resultImagesAonther.
                i = Static_ResultList.ResultList_LCARD_Only.IndexOf(Result.Substring(0, Result.Length - 2));
                imgResultAnother.sprite = resultImagesAonther[i];
                txtDrawTime.text = string.Empty;
                break;
            case GameType.G4D:
                // G4D needs at least ten entries in resultDatas, shown in order across the ten
                // text slots.
                ResultText.text = resultDatas[0].ToString();
                ResultText2.text = resultDatas[1].ToString();
                ResultText3.text = resultDatas[2].ToString();
                ResultText4.text = resultDatas[3].ToString();
                ResultText5.text = resultDatas[4].ToString();
                ResultText6.text = resultDatas[5].ToString();
                ResultText7.text = resultDatas[6].ToString();
                ResultText8.text = resultDatas[7].ToString();
                ResultText9.text = resultDatas[8].ToString();
                ResultText10.text = resultDatas[9].ToString();
                break;
            case GameType.G2D:
                ResultText.text = _Result.ToString();
                break;
            case GameType.G100D:
                // Each index is the digits of ActiveSeriesC followed by 0 to 9: with 3 the slots
                // show entries 30 to 39, and with 0 they show entries 0 to 9. The list must
                // therefore reach the active series.
                ResultText.text = resultDatas[Convert.ToInt16(Static_RuntimeVariable.G100D.ActiveSeriesC.ToString() + "0")].ToString();
                ResultText2.text = resultDatas[Convert.ToInt16(Static_RuntimeVariable.G100D.ActiveSeriesC.ToString() + "1")].ToString();
                ResultText3.text = resultDatas[Convert.ToInt16(Static_RuntimeVariable.G100D.ActiveSeriesC.ToString() + "2")].ToString();
                ResultText4.text = resultDatas[Convert.ToInt16(Static_RuntimeVariable.G100D.ActiveSeriesC.ToString() + "3")].ToString();
                ResultText5.text = resultDatas[Convert.ToInt16(Static_RuntimeVariable.G100D.ActiveSeriesC.ToString() + "4")].ToString();
                ResultText6.text = resultDatas[Convert.ToInt16(Static_RuntimeVariable.G100D.ActiveSeriesC.ToString() + "5")].ToString();
                ResultText7.text = resultDatas[Convert.ToInt16(Static_RuntimeVariable.G100D.ActiveSeriesC.ToString() + "6")].ToString();
                ResultText8.text = resultDatas[Convert.ToInt16(Static_RuntimeVariable.G100D.ActiveSeriesC.ToString() + "7")].ToString();
                ResultText9.text = resultDatas[Convert.ToInt16(Static_RuntimeVariable.G100D.ActiveSeriesC.ToString() + "8")].ToString();
                ResultText10.text = resultDatas[Convert.ToInt16(Static_RuntimeVariable.G100D.ActiveSeriesC.ToString() + "9")].ToString();
                break;
            case GameType.G220:
                ResultText.text = Static_Function.GetFigureFromPatti(_Result, false);
                break;
        }
    }
}
