/*
 * Shows a win amount for WinMsgShowTime seconds, playing the AudioSource's clip once when the
 * amount is non-empty; a new call restarts the hide timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.scripts;
using Static;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class WinMsgBox : MonoBehaviour
{
    [SerializeField]
    public Text txtWinAmt;

    AudioSource audioSource;

    private void OnEnable()
    {
        // SetActive(true) in ShowWinMsg runs OnEnable at once when the object was inactive, so
        // audioSource is set before PlayOneShot.
        audioSource = GetComponent<AudioSource>();
    }

    public void ShowWinMsg(string WinAmt)
    {
        gameObject.SetActive(true);
        txtWinAmt.text = WinAmt;

        if(!string.IsNullOrEmpty(WinAmt))
            audioSource.PlayOneShot(audioSource.clip);
        // An earlier message's timer is stopped, so the new one gets its full show time.
        StopAllCoroutines();
        StartCoroutine(DisableAfterShow());
    }

    IEnumerator DisableAfterShow()
    {
        yield return new WaitForSeconds(Static.Static_SettingsVariable.WinMsgShowTime);
        gameObject.SetActive(false);
    }
}
