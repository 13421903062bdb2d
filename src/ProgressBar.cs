using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Countdown bar: the mask fills with the share of time left and the text shows the seconds.
/// </summary>
public class ProgressBar : MonoBehaviour
{
    [SerializeField]
    public Text timerText;
    [SerializeField]
    public Image mask;

    private int _current;

    public int Maximum { get; set; }

    public int Minimum { get; set; }

    public int Current
    {
        get { return _current; }
        set
        {
            _current = value;
            if (mask != null && Maximum > Minimum)
                mask.fillAmount = Mathf.Clamp01((float)(value - Minimum) / (Maximum - Minimum));
            if (timerText != null)
                timerText.text = value > Minimum ? value.ToString() : string.Empty;
        }
    }
}
