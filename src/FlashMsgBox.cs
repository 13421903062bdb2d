/*
 * Hides its own GameObject one second after each activation, because OnEnable restarts the timer
 * coroutine every time, or hides it at once when it is clicked.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FlashMsgBox : MonoBehaviour, IPointerClickHandler {	
	
    float ShowTime = 1f;
	void OnEnable () 
    {
        StartCoroutine(ShowMsg());	
	}

    public void ShowFlashMsg()
    {
    }

    public IEnumerator ShowMsg()
    {
        yield return new WaitForSeconds(ShowTime);
        gameObject.SetActive(false);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        this.gameObject.SetActive(false);
    }
}
