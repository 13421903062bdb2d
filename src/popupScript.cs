/*
 * Shows a short-lived popup whose background sprite, text color and sound depend on the given
 * severity, then hides it after Static_SettingsVariable.PopupShowTime seconds or on a click.
 * ShowPopup activates the object itself, so callers can keep it inactive between messages.
 */
using Static;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Assets.scripts.Utility;

[RequireComponent(typeof(AudioSource))]
public class popupScript : MonoBehaviour, IPointerClickHandler
{
    #region Property

    [SerializeField]
    Color InfoColor = new Color(255, 255, 255);
    [SerializeField]
    Color WarningColor = new Color(255, 255, 255);
    [SerializeField]
    Color SuccessColor = new Color(255, 255, 255);
    [SerializeField]
    Color DangerColor = new Color(255, 255, 255);


    [SerializeField]
    public Sprite InfoSprite;
    [SerializeField]
    public Sprite WarningSprite;
    [SerializeField]
    public Sprite SuccessSprite;
    [SerializeField]
    public Sprite DangerSprite;

    [SerializeField]
    public AudioClip clipInfo;
    [SerializeField]
    public AudioClip clipWarning;
    [SerializeField]
    public AudioClip clipSuccess;
    [SerializeField]
    public AudioClip clipDanger;
    AudioSource audioSource;
    #endregion


    [SerializeField]
    public Text txtMessage;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void ShowPopup(string Message, ErrorSeverity MsgType)
    {
        this.gameObject.SetActive(true);
        // Start runs only once the object has been active, so a first ShowPopup on an inactive
        // object can arrive before it; the component is fetched here in that case.
        audioSource = audioSource ?? GetComponent<AudioSource>();

        // The Image on this same object shows the severity sprite; RequireComponent guarantees
        // only the AudioSource.
        var img = GetComponent<Image>();

        switch (MsgType)
        {
            case ErrorSeverity.Info:
                img.sprite = InfoSprite;
                txtMessage.color = InfoColor;
                audioSource.PlayOneShot(clipInfo);
                break;
            case ErrorSeverity.Warning:
                img.sprite = WarningSprite;
                txtMessage.color = WarningColor;
                audioSource.PlayOneShot(clipWarning);
                break;
            case ErrorSeverity.Success:
                img.sprite = SuccessSprite;
                txtMessage.color = SuccessColor;
                audioSource.PlayOneShot(clipSuccess);
                break;
            case ErrorSeverity.Danger:
                img.sprite = DangerSprite;
                txtMessage.color = DangerColor;
                audioSource.PlayOneShot(clipDanger);
                break;

            // An unlisted severity uses the info sprite and sound but keeps the text color left by
            // the previous popup.
            default:
                img.sprite = InfoSprite;
                audioSource.PlayOneShot(clipInfo);
                break;
        }

        txtMessage.text = Message;
        // An earlier popup's timer is stopped, so the new message gets its full show time.
        StopAllCoroutines();
        StartCoroutine(DisableAfterShow());
    }

    IEnumerator DisableAfterShow()
    {
        // The show time is read on each popup, so a changed setting applies to the next message.
        yield return new WaitForSeconds(Static_SettingsVariable.PopupShowTime);
        this.gameObject.SetActive(false);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Hiding early also stops the pending timer, because Unity halts a MonoBehaviour's
        // coroutines when its GameObject is deactivated.
        this.gameObject.SetActive(false);
    }
}
