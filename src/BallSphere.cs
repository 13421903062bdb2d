/*
 * Drives a spinning result ball and its result display. OnEnable loads the multiplier labels and
 * clears the texts. StartSpin sets RotateBall, the flag that both Update and the MultiplyTextSpin
 * coroutine watch, so the sphere turns while JackpotText cycles through the labels. StopSpin
 * clears the flag, shows the result, plays a win sound and resets the sphere's angle;
 * SetLastResult shows a result without stopping rotation or playing sound. A result is drawn as a
 * sprite in CenterImage when that is assigned, otherwise as ResultText. FindSprite maps the result
 * string through the list for the selected game type to an image held by an OldResultCard in the
 * scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// With ExecuteInEditMode, OnEnable and Update also run in the editor, so the serialized references
/// must be set there too.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(AudioSource))]
public class BallSphere : MonoBehaviour
{
    Animator m_Animator;
    [SerializeField]
    public GameObject SphereBall;
    [SerializeField]
    public float RotateSpeed = 4f;
    [SerializeField]
    public Text ResultText;
    [SerializeField]
    public Text JackpotText;
    [SerializeField]
    public bool RotateBall;
    [SerializeField]
    public AudioClip ClipWinSfx;
    [SerializeField]
    public AudioClip ClipWinSfxMultiply;

    [SerializeField] bool TenXShow;

    [SerializeField] private Image CenterImage;

    private string[] XText;

    /// <summary>
    /// Starts at 0 and GetNextElement advances before reading, so the first label shown is index 1.
    /// </summary>
    private int _CurrentIndexX;

    private AudioSource audioSource;

    private void OnEnable()
    {
        XText = Static.Static_ResultList.XMultiplyText(TenXShow);
        m_Animator = gameObject.GetComponent<Animator>();
        ResultText.text = "";
        if (CenterImage != null)
            CenterImage.gameObject.SetActive(false);

        JackpotText.text = "";
        audioSource = GetComponent<AudioSource>();
    }

    private void Update()
    {
        if (RotateBall == true)
        {
            // Rotate uses the object's local space by default; RotateSpeed is degrees per second,
            // so 4 gives 4 degrees each second.
            SphereBall.transform.Rotate(Vector3.up, RotateSpeed * Time.deltaTime);
        }
    }

    public void StartSpin()
    {
        RotateBall = true;
        ResultText.text = "";
        if (CenterImage != null)
            CenterImage.gameObject.SetActive(false);

        StartCoroutine(MultiplyTextSpin());
    }

    IEnumerator MultiplyTextSpin()
    {
        // The flag is checked before each write, so once StopSpin clears it the loop ends without
        // overwriting the jackpot text StopSpin just set.
        while (RotateBall)
        {
            JackpotText.text = GetNextElement();
            // 0.05 seconds per label is 20 label changes per second.
            yield return new WaitForSeconds(0.05f);
        }
    }

    public string GetNextElement()
    {
        // Wraps around: with 3 labels the index runs 1, 2, 0, 1, and so on. XText must hold at
        // least one entry.
        if (_CurrentIndexX == (XText.Length - 1))
        {
            _CurrentIndexX = 0;
        }
        else
        {
            _CurrentIndexX += 1;
        }

        return XText[_CurrentIndexX];
    }

    public void SetResult(string Result)
    {
        if (CenterImage != null)
        {
            // FindSprite returns null when no OldResultCard or image list is found.
            CenterImage.sprite = FindSprite(Result);
            CenterImage.gameObject.SetActive(true);
        }
        else
            ResultText.text = Result;
    }

    public void SetLastResult(string Result, string Multiply)
    {
        if (CenterImage != null)
        {
            CenterImage.sprite = FindSprite(Result);
            CenterImage.gameObject.SetActive(true);
        }
        else
            ResultText.text = Result;

        // The multiplier is shown only when the retailer has ShowJackpot on; otherwise it is
        // blanked.
        JackpotText.text = !Static.Static_RuntimeVariable.Retailer_Data.ShowJackpot ? string.Empty : Multiply;
        // Unlike StopSpin, RotateBall is left as it is here, so the angle reset holds only if
        // rotation is already stopped.
        StartCoroutine(ResetBallRotation());
        if (m_Animator != null)
            m_Animator.SetBool("PrepareResult", false);
    }

    public void ClearResult()
    {
        ResultText.text = "";
        if (CenterImage != null)
            CenterImage.gameObject.SetActive(false);
        // Paired with SetLastResult, which sets PrepareResult back to false.
        if (m_Animator != null)
            m_Animator.SetBool("PrepareResult", true);
    }

    public void StopSpin(string Result, string Jackpot)
    {
        RotateBall = false;
        if (CenterImage != null)
        {
            CenterImage.sprite = FindSprite(Result);
            CenterImage.gameObject.SetActive(true);
        }
        else
            ResultText.text = Result;

        JackpotText.text = !Static.Static_RuntimeVariable.Retailer_Data.ShowJackpot ? string.Empty : Jackpot;
        m_Animator.SetTrigger("ResultFlash");

        // An empty or "N" jackpot plays the plain win clip; any other value plays the multiplier
        // clip.
        if (Jackpot == "" || Jackpot == "N")
        {
            audioSource.PlayOneShot(ClipWinSfx);
        }
        else
        {
            audioSource.PlayOneShot(ClipWinSfxMultiply);
        }
        StartCoroutine(ResetBallRotation());
    }

    IEnumerator ResetBallRotation()
    {
        // The reset runs at the end of the frame, after this frame's Update has rotated the
        // sphere, so the resting angle is what gets drawn.
        yield return new WaitForEndOfFrame();
        SphereBall.transform.eulerAngles = new Vector3(0, -90, 0);
    }

    public void Animate_Coin()
    {
        // The Coin trigger fires 3 seconds after the call.
        StartCoroutine(Animate_CoinAfterSec(3));
    }

    private IEnumerator Animate_CoinAfterSec(float time)
    {
        yield return new WaitForSeconds(time);
        m_Animator.SetTrigger("Coin");
    }

    public void Animate_Fire()
    {
    }

    private Sprite FindSprite(string Result)
    {
        // The scene is searched on every call, and the image list is read from the first
        // OldResultCard found.
        var oldResultCard = FindObjectOfType<OldResultCard>();

        if (oldResultCard == null || oldResultCard.resultImages == null)
            return null;

        // Game types without a case keep index 0 and so get the first image.
        int idx = 0;
        switch (Static.Static_RuntimeVariable.SelectedGameType)
        {
            case Static.GameType.Spin_to_Win:
            case Static.GameType.Spin2WinTwist:
                idx = Static.Static_ResultList.ResultList_SC.IndexOf(Result);
                break;
            case Static.GameType.Card_Joker:
                idx = Static.Static_ResultList.ResultList_12.IndexOf(Result);
                break;
            case Static.GameType.Card_16:
            case Static.GameType.Card16Twist:
                idx = Static.Static_ResultList.ResultList_16.IndexOf(Result);
                break;
            case Static.GameType.Card_24:
                idx = Static.Static_ResultList.ResultList_24.IndexOf(Result);
                break;
            case Static.GameType.Card_12Twist:
                idx = Static.Static_ResultList.ResultList_12Twist.IndexOf(Result);
                break;
            case Static.GameType.Card52:
                idx = Static.Static_ResultList.ResultList_52.IndexOf(Result);
                break;
            case Static.GameType.LC10:
                idx = Static.Static_ResultList.ResultList_LC10.IndexOf(Result);
                break;
            case Static.GameType.LC12:
                idx = Static.Static_ResultList.ResultList_LC12.IndexOf(Result);
                break;
            default:
                break;
        }
        // The image list must be ordered like the result list for the game type, and Result must
        // appear in that list.
        return oldResultCard.resultImages[idx];
    }
}
