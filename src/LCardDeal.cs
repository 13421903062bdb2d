/*
 * Animates a card deal into two alternating positions. StartDeal locks input, resets every card,
 * shuffles the child order, moves the played card past the first ten, and starts PreDealCard.
 * PreDealCard deals ten cards, reports the pre-spin done, then reads the result and puts the
 * matching card at a random stop index. It picks that index from positions_Bahar when the result
 * ends in "B", otherwise from positions_Andar. It deals up to and including that card, then fires
 * the win and completion events. ResetCards returns all cards to position 0.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class LCardDeal : MonoBehaviour
{
    public bool IsReset { get; set; }

    /// <summary>
    /// Even indices; since even-indexed cards get position 1 and odd get position 2, a Bahar stop
    /// card lands at position 1 and an Andar one at position 2.
    /// </summary>
    private List<int> positions_Bahar = new List<int>() { 10, 12, 14, 16, 18, 20, 22, 24 };
    private List<int> positions_Andar = new List<int>() { 11, 13, 15, 17, 19, 21, 23, 25 };

    [SerializeField] private Assets.scripts.Games.GameEventHandler EventCompleteListener;
    [SerializeField] private Animator winAnimator;
    [SerializeField] private AudioSource DealingSound;

    public void StartDeal(string playedItem)
    {
        if (string.IsNullOrEmpty(playedItem))
            return;

        Static.Static_RuntimeVariable.LockUserInput = true;
        ResetCards();

        //Partition the Parent with child objects.
        var cList = GetComponentsInChildren<Transform>().ToList();
        for (int i = 0; i < cList.Count; i++)
        {
            // The integer overload of Random.Range excludes the max, so indices run 0 to Count -
            // 1.
            var idx = UnityEngine.Random.Range(0, cList.Count);
            cList[i].SetSiblingIndex(idx);
        }

        var playedCard = GetComponentsInChildren<LuckyCardResult>().Where(x => x.CardNo.StartsWith(playedItem)).ToList();
        // Index 51 places the played card beyond the ten cards dealt before the result.
        playedCard.ForEach(x => { x.transform.SetSiblingIndex(51); });

        StartCoroutine(PreDealCard());
    }

    public IEnumerator PreDealCard()
    {
        yield return new WaitForSeconds(1);
        yield return new WaitForEndOfFrame();

        //Get the order of the cards
        var _cards = GetComponentsInChildren<Animator>().OrderBy(x => x.transform.GetSiblingIndex()).ToList();

        for (int i = 0; i < 10; i++)
        {
            if (i % 2 == 0)
                _cards[i].SetInteger("position", 1);
            else
                _cards[i].SetInteger("position", 2);


            DealingSound.Play();

            // One card per second, so the pre-deal takes about ten seconds.
            yield return new WaitForSeconds(1);
        }

        EventCompleteListener.Event_OnPreSpinCompleted();

        string Result = string.Empty;
        if (Static.Static_RuntimeVariable.Result_Data != null)
        {
            Result = Static.Static_RuntimeVariable.Result_Data.Result;
        }

        if (string.IsNullOrEmpty(Result))
        {
            // With no result, dealing stops after the first ten cards and IsReset stays true.
            EventCompleteListener.Event_OnNoResultFoundError();
            yield break;
        }

        int stopPosition = 51;
        if (Result.EndsWith("B"))
        {
            System.Random rnd = new System.Random();
            stopPosition = this.positions_Bahar[rnd.Next(this.positions_Bahar.Count)];
        }
        else
        {
            System.Random rnd = new System.Random();
            stopPosition = this.positions_Andar[rnd.Next(this.positions_Andar.Count)];
        }


        Debug.Log(Result);
        Debug.Log(stopPosition);

        //now start the actual deal based on the result.
        var cardToStop = GetComponentsInChildren<LuckyCardResult>().FirstOrDefault(x => x.CardNo.StartsWith(Result.Substring(0, Result.Length - 2)));
        cardToStop.transform.SetSiblingIndex(stopPosition);

        // Re-read because moving the stop card shifted other siblings' indices.
        _cards = GetComponentsInChildren<Animator>().OrderBy(x => x.transform.GetSiblingIndex()).ToList();
        // Deals from index 10 through stopPosition inclusive; a stop of 14 deals indices 10 to 14,
        // five cards, with the stop card last.
        for (int i = 10; i <= stopPosition; i++)
        {
            if (i % 2 == 0)
                _cards[i].SetInteger("position", 1);
            else
                _cards[i].SetInteger("position", 2);

            DealingSound.Play();
            yield return new WaitForSeconds(1);
        }

        if (Result.EndsWith("B"))
        {
            winAnimator.SetTrigger("win");
        }

        EventCompleteListener.Event_OnResultSpinCompleted();

        IsReset = false;
    }

    public void ResetCards()
    {
        // Clears any pending win trigger so a new round cannot start with the win animation
        // queued.
        this.winAnimator.ResetTrigger("win");
        GetComponentsInChildren<Animator>().ToList().ForEach(x =>
        {
            x.SetInteger("position", 0);
        });

        IsReset = true;
    }
}
