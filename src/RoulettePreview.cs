/*
 * Shows one draw result in a preview panel whose layout depends on the serialized game type. For
 * the four roulette types it finds the result in that wheel's ordered number list and fills six
 * slots with two numbers before it, the result and three after it, colouring each. For LC10, LC12
 * and LCHorse it shows the sprite at the result's list index with the result text and multiplier,
 * and LCHorse adds a horse name and the draw time. Every slot except txtDrawTime is null-checked,
 * so a panel may leave unused ones unassigned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.scripts;
using Static;
using System.Linq;
using System;

public class RoulettePreview : MonoBehaviour
{
    [SerializeField]
    Static.GameType gameType;
    [SerializeField]
    Image image1, image2, image3, image4, image5, image6;
    [SerializeField]
    Text Text1, Text2, Text3, Text4, Text5, Text6, ResultText;
    [SerializeField]
    public Sprite[] resultImages;
    public Text txtDrawTime;

    // Start is called before the first frame update
    void Start()
    {
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }
    }

    public void PreviewResult(string result, string multiply, DateTime drawTime)
    {
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }

        // Stays empty for non-roulette types; the neighbour block below is skipped for them, so
        // its indexing of this list never runs.
        List<string> wheelNumbers = new List<string>();
        bool IsMiniRoulette = false;
        switch (gameType)
        {
            case Static.GameType.Amerikan_Roulette:
                wheelNumbers = Static.Static_ResultList.ResultList_AR;
                break;
            case Static.GameType.European_Roulette:
                wheelNumbers = Static.Static_ResultList.ResultList_ER;
                break;
            case Static.GameType.Mini_Roulette:
                IsMiniRoulette = true;
                wheelNumbers = Static.Static_ResultList.ResultList_MR;
                break;
            case Static.GameType.RouletteSpin:
                wheelNumbers = Static.Static_ResultList.ResultList_ER;
                break;
        }

        if (gameType == Static.GameType.Amerikan_Roulette 
            || gameType == Static.GameType.European_Roulette
            || gameType == Static.GameType.RouletteSpin
            || gameType == Static.GameType.Mini_Roulette)
        {
            // Each next value is the element after the previous one, wrapping to the first when
            // the match is last: with [a,b,c,d] and result d, the three nexts are a, b, c. A value
            // not in the list also yields the first element.
            string strNext1 = wheelNumbers.SkipWhile(x => x != result).Skip(1).DefaultIfEmpty(wheelNumbers[0]).FirstOrDefault();
            string strNext2 = wheelNumbers.SkipWhile(x => x != strNext1).Skip(1).DefaultIfEmpty(wheelNumbers[0]).FirstOrDefault();
            string strNext3 = wheelNumbers.SkipWhile(x => x != strNext2).Skip(1).DefaultIfEmpty(wheelNumbers[0]).FirstOrDefault();
            // The element just before the match, wrapping to the last when the match is first:
            // with [a,b,c,d] and result a, prev1 is d and prev2 is c. Only the first occurrence of
            // a value counts.
            string strPrev1 = wheelNumbers.TakeWhile(x => x != result).DefaultIfEmpty(wheelNumbers[wheelNumbers.Count - 1]).LastOrDefault();
            string strPrev2 = wheelNumbers.TakeWhile(x => x != strPrev1).DefaultIfEmpty(wheelNumbers[wheelNumbers.Count - 1]).LastOrDefault();

            if (Text1 != null)
                Text1.text = strPrev2;
            if (Text2 != null)
                Text2.text = strPrev1;
            if (Text3 != null)
                Text3.text = result;
            if (ResultText != null)
                ResultText.text = result;
            if (Text4 != null)
                Text4.text = strNext1;
            if (Text5 != null)
                Text5.text = strNext2;
            if (Text6 != null)
                Text6.text = strNext3;
            if (image1 != null)
                image1.color = Static.Static_Function.RouletteColorByResult(strPrev2, IsMiniRoulette, false);
            if (image2 != null)
                image2.color = Static.Static_Function.RouletteColorByResult(strPrev1, IsMiniRoulette, false);
            if (image3 != null)
                image3.color = Static.Static_Function.RouletteColorByResult(result, IsMiniRoulette, false);
            if (image4 != null)
                image4.color = Static.Static_Function.RouletteColorByResult(strNext1, IsMiniRoulette, false);
            if (image5 != null)
                image5.color = Static.Static_Function.RouletteColorByResult(strNext2, IsMiniRoulette, false);
            if (image6 != null)
                image6.color = Static.Static_Function.RouletteColorByResult(strNext3, IsMiniRoulette, false);
        }

        if (gameType == Static.GameType.LC10)
        {
            // resultImages must follow the order of this list; a result not in it gives -1, and
            // indexing the array with -1 throws IndexOutOfRangeException.
            int resultIndex = Static.Static_ResultList.ResultList_LC10.IndexOf(result);
            if (image1 != null)
                image1.sprite = resultImages[resultIndex];
            if (Text1 != null)
                Text1.text = result;
            if (Text2 != null)
                Text2.text = multiply;
        }

        if (gameType == Static.GameType.LC12)
        {
            int resultIndex = Static.Static_ResultList.ResultList_LC12.IndexOf(result);
            if (image1 != null)
                image1.sprite = resultImages[resultIndex];
            if (Text1 != null)
                Text1.text = result;
            if (Text1 != null)
                Text1.color = Static.Static_Function.LC12ColorByResult(result);
            if (Text2 != null)
                Text2.text = multiply;
        }

        if (gameType == Static.GameType.LCHorse)
        {
            // Sprites for horse results are looked up by their position in the LC12 list.
            int resultIndex = Static.Static_ResultList.ResultList_LC12.IndexOf(result);
            if (image1 != null)
                image1.sprite = resultImages[resultIndex];
            if (Text1 != null)
                Text1.text = result;
            if (Text1 != null)
                Text1.color = Static.Static_Function.LCHorseColorByResult(result);
            if (Text2 != null)
                Text2.text = Static.Static_Function.GetHorseNameByResult(result);
            if (Text3 != null)
                Text3.text = multiply;

            // 12-hour clock with an AM/PM designator, e.g. 14:05:09 shows as 02:05:09 PM;
            // txtDrawTime has no null check and must be assigned for LCHorse panels.
            txtDrawTime.text = drawTime.ToString("hh:mm:ss tt");
        }
    }

    public void HidePreview()
    {
        // Calling it on an already hidden preview does nothing.
        if (gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
        }
    }
}
