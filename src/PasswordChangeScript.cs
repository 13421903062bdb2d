/*
 * Lets a user change their password and then leaves the screen. ChangePassword trims the three
 * input fields and stops with a Danger popup when any is blank, the two new entries differ, or the
 * new one is shorter than five characters; otherwise it starts ChangePasswordApi. That coroutine
 * posts the common request plus the old and new passwords as JSON. On success it clears the fields
 * and loads the next scene, on refusal it shows a warning popup and stays, and on a transport or
 * HTTP failure it opens the error dialog. Both exits go to the game selection scene when
 * ChangePassFromLobby is set, otherwise to the scene of the selected game type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Models;
using Assets.scripts;
using Static;
using Newtonsoft.Json;
using Assets.scripts.Utility;
using System.Text;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class PasswordChangeScript : MonoBehaviour
{
    [SerializeField]
    public ErrorMessageBox _ErrorDialog;
    [SerializeField]
    public popupScript _PopupMessageBox;
    [SerializeField]
    InputField txtOldPassword, txtNewPassword, txtNewPasswordRe;


    public void ButtonClickClose_BackToGame()
    {
        if (Static.Static_RuntimeVariable.ChangePassFromLobby)
            SceneManager.LoadScene(Static.Static_FixedVariable.SceneName_GameSelection);
        else
            SceneManager.LoadScene(Static.Static_FixedVariable.SceneNameByGameTypeID((int)Static.Static_RuntimeVariable.SelectedGameType));
    }

    public void ChangePassword()
    {
        // Trimming means spaces at either end are never part of the password sent: "  abc12 " is
        // sent as "abc12".
        string strOldPassword = txtOldPassword.text.Trim();
        string strNewPassword = txtNewPassword.text.Trim();
        string strNewPasswordRe = txtNewPasswordRe.text.Trim();

        if(string.IsNullOrEmpty(strOldPassword) || string.IsNullOrEmpty(strNewPassword) || string.IsNullOrEmpty(strNewPasswordRe))
        {
            _PopupMessageBox.ShowPopup(Static.Static_FixedVariable.Message_PasswordBlank, ErrorSeverity.Danger);
            return;
        }

        if(strNewPasswordRe != strNewPassword)
        {
            _PopupMessageBox.ShowPopup(Static.Static_FixedVariable.Message_PasswordNotMatch, ErrorSeverity.Danger);
            return;
        }

        // Counts the trimmed text, so "abcd" (4) is refused and "abcde" (5) passes.
        if(strNewPassword.Length < 5)
        {
            _PopupMessageBox.ShowPopup(Static.Static_FixedVariable.Message_PasswordMinRequire, ErrorSeverity.Danger);
            return;
        }

        StartCoroutine(ChangePasswordApi(Static.Static_RuntimeVariable.Common_Request, strOldPassword, strNewPassword)); 
    }

    void ClearPasswordField()
    {
        txtOldPassword.text = "";
        txtNewPassword.text = "";
        txtNewPasswordRe.text = "";
    }

    IEnumerator ChangePasswordApi(Common_Request Common_Request, string OldPassword, string NewPassword)
    {
        // The passwords travel in the body beside the common request, never in the URL.
        var body = Newtonsoft.Json.Linq.JObject.FromObject(Common_Request);
        // Written after FromObject, so these keys are added to the serialized common request's
        // fields and overwrite any field of the same name.
        body["OldPass"] = OldPassword;
        body["NewPass"] = NewPassword;
        var bytes = new System.Text.UTF8Encoding().GetBytes(body.ToString(Formatting.None));
        var url = Static.Static_ServiceVariable.ServiceURL_RetailerPasswordChange;

        // The form body from Post is discarded when the raw upload handler below is set; the using
        // block disposes the request when the coroutine leaves it.
        using (UnityWebRequest www = UnityWebRequest.Post(url, string.Empty))
        {
            www.certificateHandler = new AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
            www.timeout = Static.Static_ServiceVariable.ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(bytes);
            www.SetRequestHeader(Static.Static_ServiceVariable.ServiceRequestContentHeader, Static.Static_ServiceVariable.ServiceRequestContentType);

            yield return www.SendWebRequest();

            // A null error means the request completed without a transport or HTTP error;
            // otherwise isNetworkError picks an Ethernet-category Danger dialog and anything else
            // a Warning-category one, each with the error text passed through TruncateLongString
            // with 100.
            if (www.error == null)
            {
                var response = JsonConvert.DeserializeObject<ResponseBase>(www.downloadHandler.text);
                if (response.Status == true)
                {
                    ClearPasswordField();
                    _PopupMessageBox.ShowPopup(response.Message, ErrorSeverity.Success);
                }
                else
                {
                    _PopupMessageBox.ShowPopup(response.Message, ErrorSeverity.Warning);
                    // A refusal keeps the screen open, so the warning can be read and the change tried again.
                    yield break;
                }
                if (Static.Static_RuntimeVariable.ChangePassFromLobby)
                    SceneManager.LoadScene(Static.Static_FixedVariable.SceneName_GameSelection);
                else
                    SceneManager.LoadScene(Static.Static_FixedVariable.SceneNameByGameTypeID((int)Static.Static_RuntimeVariable.SelectedGameType));
            }
            else if (www.isNetworkError)
                _ErrorDialog.ShowError(Static.Static_FixedVariable.Error_Code_NetworkIssue,
                    Static.Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Danger,
                    "Login", ErrorCategory.Ethernet, false);
            else
                _ErrorDialog.ShowError(Static.Static_FixedVariable.Error_Code_InternalSystemError,
                    Static.Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Warning,
                    "Reload", ErrorCategory.Warning, false);
        }
    }
}
