/*
 * Animates a 100-cell number grid. StartMatrix_Random locks input and starts a coroutine that
 * refills every cell 240 times at 0.1-second intervals, about 24 seconds. It then reports pre-spin
 * completion, and either raises the no-result error or shows results and reports completion eight
 * seconds later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MatrixResult : MonoBehaviour
{
    [HideInInspector]
    public List<string> results;

    [SerializeField]
    Assets.scripts.Games.GameEventHandler EventCompleteListener;
    [SerializeField]
    private List<Text> Result_Texts;

    public void StartMatrix_Random()
    {
        Static.Static_RuntimeVariable.LockUserInput = true;
        this.StartCoroutine(StartMatrix_Result());
    }

    public IEnumerator StartMatrix_Result()
    {
        System.Random rnd = new System.Random();
        for (int i = 0; i < 240; i++)
        {
            for (int k = 0; k < 100; k++)
            {
                // Cell index plus a random 0 to 99, both two digits: cell 7 with 42 shows "0742".
                this.Result_Texts[k].text = k.ToString("D2") + rnd.Next(100).ToString("D2");
            }
            yield return new WaitForSeconds(.1f);
        }

        EventCompleteListener.Event_OnPreSpinCompleted();
        if (Static.Static_RuntimeVariable.Result_Data == null)
        {
            EventCompleteListener.Event_OnNoResultFoundError();
            yield break;
        }

        for (int i = 0; i < 100; i++)
        {
            this.Result_Texts[i].text = this.results[i];
        }
        yield return new WaitForSeconds(8);
        EventCompleteListener.Event_OnResultSpinCompleted();

    }

    public void ResetCards()
    {
        for (int i = 0; i < 100; i++)
        {
            // Cell 5 shows "05..".
            this.Result_Texts[i].text = i.ToString("D2") + "..";
        }
    }
}
