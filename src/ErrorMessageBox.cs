/*
 * A dialog that shows one error or notice at a time. ShowError activates the object, stores the
 * category, shows the cancel button only when allowShow is true, picks the panel background, text
 * colour and OK button sprites from the severity and the icon from the category, then fills in the
 * caption, message and button text. The OK handler raises OnButton_Click with the stored category,
 * so a scene can choose its recovery from what was last shown; the cancel handler raises
 * OnButton_CancelClick, and CloseError just deactivates the object.
 */
using UnityEngine;
using Assets.scripts.Utility;
using Models;
using UnityEngine.Events;

using UnityEngine.UI;

public class ErrorMessageBox : MonoBehaviour
{
    public Image DialogPanelRenderer;
    public Image IconRenderer;

    //Info = 0, Warning = 1, Danger = 2, Success = 3
    public Sprite[] PanelBGImages;

    public Text txtMessage, txtCaption, txtButtonText;
    /// <summary>
    /// Indexed 0 to 11 in the order of the category switch in ShowError, so it needs at least 12
    /// sprites; a category with no case there keeps whatever icon was shown before.
    /// </summary>
    public Sprite[] IconList;
    /// <summary>
    /// Read in pairs, normal sprite then highlighted sprite: Info uses 0 and 1, Warning 2 and 3,
    /// Danger 4 and 5, Success 6 and 7, so eight sprites are needed.
    /// </summary>
    public Sprite[] BtnImages;
    public Button btnOk;
    public Button btnCancel;
    public UnityEventError OnButton_Click;
    public UnityEvent OnButton_CancelClick;

    
    /// <summary>
    /// Caption and message text take the colour matching the severity; each colour goes with a
    /// panel background and a pair of button sprites in ShowError.
    /// </summary>
    Color InfoColor = new Color(0f, 0.2458656f, 0.4433962f);
    Color WarningColor = new Color(0.5283019f, 0.3126312f, 0f);
    Color SuccessColor = new Color(0f, 0.4150943f, 0.002070967f);
    Color DangerColor = new Color(0.4431373f, 0.008955574f, 0f);

    /// <summary>
    /// Set by ShowError and read by ButtonDialog_Click, so the OK event always carries the category
    /// of the most recent ShowError call.
    /// </summary>
    ErrorCategory SelectedErrorCategory;

    // Start is called before the first frame update
    void Start()
    {

    }

    public void CloseError()
    {
        this.gameObject.SetActive(false);
    }

    public void ShowError(string errorCaption, string errorDetails, ErrorSeverity severity, string buttonText, 
        ErrorCategory errorCategory = ErrorCategory.Server, bool allowShow = false)
    {
        this.gameObject.SetActive(true);
        SelectedErrorCategory = errorCategory;
        btnCancel.gameObject.SetActive(allowShow);

        switch (severity)
        {
            case ErrorSeverity.Warning:
                this.DialogPanelRenderer.sprite = this.PanelBGImages[1];
                this.txtCaption.color = WarningColor;
                this.txtMessage.color = WarningColor;

                // A fresh SpriteState replaces the button's whole state, so only the highlighted
                // sprite is set and the pressed, selected and disabled sprites are cleared.
                SpriteState ss1 = new SpriteState();
                btnOk.GetComponent<Image>().sprite = BtnImages[2];
                ss1.highlightedSprite = BtnImages[3];
                btnOk.spriteState = ss1;
                break;
            case ErrorSeverity.Danger:
                this.DialogPanelRenderer.sprite = this.PanelBGImages[2];
                this.txtCaption.color = DangerColor;
                this.txtMessage.color = DangerColor;

                SpriteState ss2 = new SpriteState();
                btnOk.GetComponent<Image>().sprite = BtnImages[4];
                ss2.highlightedSprite = BtnImages[5];
                btnOk.spriteState = ss2;
                break;
            case ErrorSeverity.Success:
                this.DialogPanelRenderer.sprite = this.PanelBGImages[3];
                this.txtCaption.color = SuccessColor;
                this.txtMessage.color = SuccessColor;

                SpriteState ss3 = new SpriteState();
                btnOk.GetComponent<Image>().sprite = BtnImages[6];
                ss3.highlightedSprite = BtnImages[7];
                btnOk.spriteState = ss3;
                break;
            case ErrorSeverity.Info:
                this.DialogPanelRenderer.sprite = this.PanelBGImages[0];
                this.txtCaption.color = InfoColor;
                this.txtMessage.color = InfoColor;

                SpriteState ss4 = new SpriteState();
                btnOk.GetComponent<Image>().sprite = BtnImages[0];
                ss4.highlightedSprite = BtnImages[1];
                btnOk.spriteState = ss4;
                break;
        }



        // The icon is chosen apart from the severity, so a Danger dialog may show, for example,
        // the Ethernet icon.
        switch (SelectedErrorCategory)
        {
            case ErrorCategory.Ethernet:
                this.IconRenderer.sprite = this.IconList[0];
                break;
            case ErrorCategory.Info:
                this.IconRenderer.sprite = this.IconList[1];
                break;
            case ErrorCategory.Server:
                this.IconRenderer.sprite = this.IconList[2];
                break;
            case ErrorCategory.Bug:
                this.IconRenderer.sprite = this.IconList[3];
                break;
            case ErrorCategory.Mail:
                this.IconRenderer.sprite = this.IconList[4];
                break;
            case ErrorCategory.Danger:
                this.IconRenderer.sprite = this.IconList[5];
                break;
            case ErrorCategory.Warning:
                this.IconRenderer.sprite = this.IconList[6];
                break;
            case ErrorCategory.Printer:
                this.IconRenderer.sprite = this.IconList[7];
                break;
            case ErrorCategory.Password:
                this.IconRenderer.sprite = this.IconList[8];
                break;
            case ErrorCategory.Update:
                this.IconRenderer.sprite = this.IconList[9];
                break;
            case ErrorCategory.Gift:
                this.IconRenderer.sprite = this.IconList[10];
                break;
            case ErrorCategory.Settings:
                this.IconRenderer.sprite = this.IconList[11];
                break;
        }

        this.txtCaption.text = errorCaption;
        this.txtMessage.text = errorDetails;
        this.txtButtonText.text = buttonText;
    }

    public void ButtonDialog_Click()
    {
        OnButton_Click.Invoke(SelectedErrorCategory);
    }

    public void ButtonCancel_Click()
    {
        OnButton_CancelClick.Invoke();
    }

    /// <summary>
    /// Unity only serializes and shows a UnityEvent in the Inspector through a non-generic
    /// [Serializable] subclass, so this wrapper is what lets listeners taking an ErrorCategory be
    /// wired there.
    /// </summary>
    [System.Serializable]
    public class UnityEventError : UnityEvent<ErrorCategory> { }
}
