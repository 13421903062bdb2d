/*
 * Drives the settings screen: on start it links the scene's PrintHandler, loads the retailer flags
 * and any stored printer into the toggles and dropdown, and clears the password fields. Printer
 * search and save go through PrintHandler, with _printerNameList tying each dropdown label back to
 * a printer address. Saving settings and changing the password each run as a coroutine that sends
 * JSON built from the shared Common_Request and reports the outcome through the popup or the error
 * dialog. The settings reach the shared Retailer_Data only after the server reports success, and
 * the back button and close key leave by loading another scene.
 */
using Assets.scripts.Print;
using Assets.scripts.Utility;
using Models;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameSett : MonoBehaviour
{
    [SerializeField]
    private popupScript _PopupMessageBox;
    [SerializeField]
    private ErrorMessageBox _ErrorDialog;
    [SerializeField]
    private ToggleButton CheckPrintTicket, CheckPrintCancel, CheckPrintClaim, CheckAutoClaim, CheckSoundUI, CheckSoundFX, checkAutoBet, checkAutoBetLocal;
    [SerializeField]
    private TMP_InputField txtOldPassword, txtNewPassword, txtNewPasswordRe;
    [SerializeField]
    private TMP_Dropdown printerDropdown;

    /// <summary>
    /// Maps printer address to display name. The dropdown shows only the names, so SavePrinter
    /// finds the address by matching the selected label; it stays null until a stored printer is
    /// loaded or a search runs.
    /// </summary>
    private Dictionary<string, string> _printerNameList;


    /// <summary>
    /// Found once in Start and may be null when the scene has no PrintHandler, which is why every
    /// printer call below checks it first.
    /// </summary>
    private PrintHandler printController;

    // Start is called before the first frame update
    void Start()
    {
        printController = FindObjectOfType<PrintHandler>();
        if (printController != null)
        {
            // Assigned before ConnectPrinter is called, so the handler already holds this screen's
            // popup during the connect call.
            printController.popupMsg = _PopupMessageBox;
            printController.ConnectPrinter();
        }

        if (CheckPrintTicket != null)
        {
            RetrieveSettingsData();
        }

        if (txtOldPassword != null)
        {
            ClearPasswordField();
        }
        // These four toggles are shown but locked, so their state comes only from Retailer_Data in
        // RetrieveSettingsData, and SaveSettings sends whatever they hold.
        CheckAutoClaim.Interactable = false;
        CheckPrintTicket.Interactable = false;
        CheckPrintClaim.Interactable = false;
        CheckPrintCancel.Interactable = false;
    }

    /// <summary>
    /// Copies the retailer flags into the toggles; checkAutoBet mirrors ShowAllDraw while
    /// checkAutoBetLocal mirrors AutoBet.
    /// </summary>
    private void RetrieveSettingsData()
    {
        checkAutoBet.IsOn = Static.Static_RuntimeVariable.Retailer_Data.ShowAllDraw;
        CheckPrintTicket.IsOn = Static.Static_RuntimeVariable.Retailer_Data.IsPrintTicket;
        CheckPrintCancel.IsOn = Static.Static_RuntimeVariable.Retailer_Data.IsPrintCancel;
        CheckPrintClaim.IsOn = Static.Static_RuntimeVariable.Retailer_Data.IsPrintClaim;
        CheckAutoClaim.IsOn = Static.Static_RuntimeVariable.Retailer_Data.AutoClaim;
        checkAutoBetLocal.IsOn = Static.Static_RuntimeVariable.Retailer_Data.AutoBet;

        var existingPrinterNames = printerDropdown.options.Select(option => option.text).ToList();

        string printerAdr = string.Empty;
        if (ZPlayerPrefs.HasKey(Static.Static_FixedVariable.key_PrinterAddress))
        {
            printerAdr = ZPlayerPrefs.GetString(Static.Static_FixedVariable.key_PrinterAddress);
        }

        string printerName = string.Empty;
        if (ZPlayerPrefs.HasKey(Static.Static_FixedVariable.key_PrinterName))
        {
            printerName = ZPlayerPrefs.GetString(Static.Static_FixedVariable.key_PrinterName);
        }

        // A stored address replaces the dropdown with a single entry and seeds _printerNameList
        // with that one pair, so SavePrinter can resolve it without a new search; with no address
        // the dropdown is emptied and _printerNameList is left as it was.
        if (!string.IsNullOrEmpty(printerAdr))
        {
            _printerNameList = new Dictionary<string, string>();
            _printerNameList.Add(printerAdr, printerName);

            List<TMP_Dropdown.OptionData> newOptions = new List<TMP_Dropdown.OptionData>();
            newOptions.Add(new TMP_Dropdown.OptionData() { text = printerName });
            printerDropdown.options = newOptions;
            printerDropdown.value = 0;
        }
        else
        {
            printerDropdown.options = new List<TMP_Dropdown.OptionData>();
        }
    }


    public void ButtonClick_BackToGame()
    {
        // Settings opened from the lobby return to game selection; otherwise the scene is chosen
        // from the selected game type's numeric id.
        if (Static.Static_RuntimeVariable.SettingsFromLobby == true)
        {
            CloseSettings();
        }
        else
        {
            SceneManager.LoadScene(Static.Static_FixedVariable.SceneNameByGameTypeID((int)Static.Static_RuntimeVariable.SelectedGameType));
        }
    }

    public void SearchPrinterList()
    {
        if (printController == null) return;
        // The dictionary is replaced before the empty check, so an empty result drops the previous
        // pairs while the dropdown keeps its old entries.
        _printerNameList = printController.PrinterList();
        if (_printerNameList == null || _printerNameList.Count < 1) return;
        List<TMP_Dropdown.OptionData> newOptions = new List<TMP_Dropdown.OptionData>();
        foreach (KeyValuePair<string, string> pair in _printerNameList)
        {
            newOptions.Add(new TMP_Dropdown.OptionData() { text = pair.Value });
        }
        // Options follow the dictionary's enumeration order, and the selected index is not reset
        // here.
        printerDropdown.options = newOptions;
    }

    public void SavePrinter()
    {
        if (printerDropdown.options == null || printerDropdown.options.Count < 1) return;
        List<string> listAvailableStrings = printerDropdown.options.Select(option => option.text).ToList();
        // The address is found by label; for example, options ["A", "B"] with value 1 pick the
        // first pair whose name is "B". Duplicate names resolve to the first such pair, and no
        // match gives a pair with null key and value, which is still passed on.
        KeyValuePair<string, string> selectedPrinter = _printerNameList.FirstOrDefault(x => x.Value == listAvailableStrings[printerDropdown.value]);
        if (printController != null) printController.SavePrinterAddress(selectedPrinter.Key, selectedPrinter.Value);
    }

    private void ClearPasswordField()
    {
        txtOldPassword.text = "";
        txtNewPassword.text = "";
        txtNewPasswordRe.text = "";
    }

    public void SaveSettings()
    {
        // The toggle states are captured as arguments when the coroutine starts, while
        // Common_Request is the shared request object itself.
        StartCoroutine(SaveSettingsToDB(Static.Static_RuntimeVariable.Common_Request, CheckPrintTicket.IsOn, CheckPrintCancel.IsOn, CheckPrintClaim.IsOn, CheckAutoClaim.IsOn, checkAutoBet.IsOn, checkAutoBetLocal.IsOn));
    }

    public void ChangePassword()
    {
        // Inputs are trimmed first, so both the checks and the request use the trimmed text.
        string oldPassword = txtOldPassword.text.Trim();
        string newPassword = txtNewPassword.text.Trim();
        string newPasswordRe = txtNewPasswordRe.text.Trim();

        // The checks run in order (blank, mismatch, length), and the first failure shows its
        // message and stops.
        if (String.IsNullOrEmpty(oldPassword) || String.IsNullOrEmpty(newPassword) || String.IsNullOrEmpty(newPasswordRe))
        {
            _PopupMessageBox.ShowPopup(Static.Static_FixedVariable.Message_PasswordBlank, ErrorSeverity.Danger);
            return;
        }
        if (newPasswordRe != newPassword)
        {
            _PopupMessageBox.ShowPopup(Static.Static_FixedVariable.Message_PasswordNotMatch, ErrorSeverity.Danger);
            return;
        }
        // Length is counted after trimming: "  abcd " becomes 4 characters and is rejected, while
        // "abcde" passes.
        if (newPassword.Length < 5)
        {
            _PopupMessageBox.ShowPopup(Static.Static_FixedVariable.Message_PasswordMinRequire, ErrorSeverity.Danger);
            return;
        }
        StartCoroutine(ChangePasswordApi(Static.Static_RuntimeVariable.Common_Request, oldPassword, newPassword));
    }

    public void CloseSettings()
    {
        // Always loads game selection, whatever SettingsFromLobby holds; the close key also ends
        // here.
        SceneManager.LoadScene(Static.Static_FixedVariable.SceneName_GameSelection);
    }

    public void TestPrintCheck()
    {
        if (printController != null) printController.TestPrint();
    }

    IEnumerator SaveSettingsToDB(Common_Request Common_Request, bool IsPrintTicket, bool IsPrintCancel, bool IsPrintClaim, bool AutoClaim, bool ShowAllDraw, bool AutoBet)
    {
        // The new flag is only sent here; the shared request takes it once the server accepts it.
        bool savedShowAllDraw = Common_Request.ShowAllDraw;
        Common_Request.ShowAllDraw = ShowAllDraw;

        var uploadString = JsonConvert.SerializeObject(Common_Request);
        Common_Request.ShowAllDraw = savedShowAllDraw;

        UTF8Encoding encoding = new UTF8Encoding();
        byte[] uploadData = encoding.GetBytes(uploadString);

        // The three print flags, AutoClaim and AutoBet fill the URL's format arguments 0 to 4 in
        // this order, while ShowAllDraw travels only inside the JSON body.
        string url = string.Format(Static.Static_ServiceVariable.ServiceURL_RetailerSettUpdate, IsPrintTicket, IsPrintCancel, IsPrintClaim, AutoClaim, AutoBet);
        using (var www = UnityWebRequest.Get(url))
        {
            www.certificateHandler = new AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
            www.timeout = Static.Static_ServiceVariable.ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            // The raw upload handler carries the JSON body, and the header set below gives its
            // content type.
            www.uploadHandler = new UploadHandlerRaw(uploadData);
            www.SetRequestHeader(Static.Static_ServiceVariable.ServiceRequestContentHeader, Static.Static_ServiceVariable.ServiceRequestContentType);

            yield return www.SendWebRequest();

            // A null error means the transport succeeded; the response's Status still decides
            // whether the server accepted the change.
            if (www.error == null)
            {
                var obj = JsonConvert.DeserializeObject<ResponseBase>(www.downloadHandler.text);
                if (obj.Status == true)
                {

                    // On acceptance the stored flags are read again from the toggles rather than
                    // from the arguments, except AutoBet, which uses the value captured when the
                    // request began.
                    Static.Static_RuntimeVariable.Retailer_Data.IsPrintTicket = CheckPrintTicket.IsOn;
                    Static.Static_RuntimeVariable.Retailer_Data.IsPrintCancel = CheckPrintCancel.IsOn;
                    Static.Static_RuntimeVariable.Retailer_Data.IsPrintClaim = CheckPrintClaim.IsOn;
                    Static.Static_RuntimeVariable.Retailer_Data.AutoClaim = CheckAutoClaim.IsOn;

                    Static.Static_RuntimeVariable.Retailer_Data.ShowAllDraw = checkAutoBet.IsOn;
                    // The shared request now takes the accepted value as well, so later requests
                    // carry it.
                    Static.Static_RuntimeVariable.Common_Request.ShowAllDraw = checkAutoBet.IsOn;
                    Static.Static_RuntimeVariable.Retailer_Data.AutoBet = AutoBet;

                    _PopupMessageBox.ShowPopup(obj.Message, ErrorSeverity.Success);
                }
                else
                {
                    _PopupMessageBox.ShowPopup(obj.Message, ErrorSeverity.Warning);
                }
            }
            else if (www.isNetworkError)
            {
                // Network failures and other request errors open different dialogs, each with its
                // own code, severity and button label; the error text goes through
                // TruncateLongString with a limit of 100.
                _ErrorDialog.ShowError(Static.Static_FixedVariable.Error_Code_NetworkIssue, Static.Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet);
            }
            else
            {
                _ErrorDialog.ShowError(Static.Static_FixedVariable.Error_Code_InternalSystemError, Static.Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Warning);
            }
        }
    }

    IEnumerator ChangePasswordApi(Common_Request Common_Request, string OldPassword, string NewPassword)
    {
        // The passwords travel in the body beside the common request, never in the URL.
        var body = Newtonsoft.Json.Linq.JObject.FromObject(Common_Request);
        body["OldPass"] = OldPassword;
        body["NewPass"] = NewPassword;
        // Formatting.None writes the JSON on one line with no indentation.
        var uploadString = body.ToString(Formatting.None);

        UTF8Encoding encoding = new UTF8Encoding();
        byte[] uploadData = encoding.GetBytes(uploadString);

        string url = Static.Static_ServiceVariable.ServiceURL_RetailerPasswordChange;
        // Post starts with an empty form, and the raw upload handler set below replaces it with
        // the JSON body.
        using (var www = UnityWebRequest.Post(url, string.Empty))
        {
            www.certificateHandler = new AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
            www.timeout = Static.Static_ServiceVariable.ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(uploadData);
            www.SetRequestHeader(Static.Static_ServiceVariable.ServiceRequestContentHeader, Static.Static_ServiceVariable.ServiceRequestContentType);

            yield return www.SendWebRequest();

            if (www.error == null)
            {
                var obj = JsonConvert.DeserializeObject<ResponseBase>(www.downloadHandler.text);
                if (obj.Status == true)
                {
                    // Fields are cleared only on success, so a rejected change leaves the typed
                    // passwords in place for another try.
                    ClearPasswordField();

                    _PopupMessageBox.ShowPopup(obj.Message, ErrorSeverity.Success);
                }
                else
                {
                    _PopupMessageBox.ShowPopup(obj.Message, ErrorSeverity.Warning);
                }
            }
            else if (www.isNetworkError)
            {
                _ErrorDialog.ShowError(Static.Static_FixedVariable.Error_Code_NetworkIssue, Static.Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet);
            }
            else
            {
                _ErrorDialog.ShowError(Static.Static_FixedVariable.Error_Code_InternalSystemError, Static.Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Warning);
            }
        }
    }

    private void Update()
    {
        // anyKeyDown is checked first, so the specific key test runs only on frames where some key
        // went down.
        if (Input.anyKeyDown)
        {
            KeyboardFunction();
        }
    }

    private void KeyboardFunction()
    {
        // While LockUserInput is set, the close key is ignored.
        if (Static.Static_RuntimeVariable.LockUserInput == true) return;

        if (Input.GetKeyDown(Static.Static_Keyboard.Key_Close))
        {
            CloseSettings();
        }
    }
}
