/*
 * Loads one day's point log from a web service when the scene starts and hands it, newest first,
 * to the grid adapter. Failures open an error dialog whose category decides, in
 * OnSystemError_Handler, whether to return to login, reload the scene or just close the dialog.
 * The close key returns to the selected game's scene.
 */
using frame8.Logic.Misc.Other.Extensions;
using Models;
using Newtonsoft.Json;
using Static;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PointLog : MonoBehaviour
{
    [SerializeField]
    private PointLogGridAdapter grid;

    [SerializeField]
    public popupScript _PopupMessageBox;

    [SerializeField]
    public ErrorMessageBox _ErrorDialog;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(LoadLogData(DateTime.Now));
    }

    /// <summary>
    /// Sends a GET whose raw body is the JSON of Common_Request; the date goes into the URL
    /// template as yyyy-MM-dd.
    /// </summary>
    public IEnumerator LoadLogData(DateTime logDate)
    {
        var bytes = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
        string url = string.Format(Static_ServiceVariable.ServiceURL_PointLogList, logDate.ToString("yyyy-MM-dd"));

        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            www.certificateHandler = new Assets.scripts.Utility.AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(bytes);
            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);

            yield return www.SendWebRequest();
            // A response with a false Status shows nothing and raises no dialog.
            if (www.error == null)
            {
                PointLogList_Response pointLogList = JsonConvert.DeserializeObject<PointLogList_Response>(www.downloadHandler.text);
                if (pointLogList.Status)
                {
                    // Entries are sorted by DnT descending, so the most recent appears first.
                    grid.BindDataToGrid(pointLogList.datalist.OrderByDescending(x => x.DnT).ToList());
                }

            }
            else
            {
                // Network failures use the Ethernet category, which OnSystemError_Handler maps to
                // the login scene; other errors use Server, which reloads this scene.
                if (www.isNetworkError)
                {
                    this._ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_Function.TruncateLongString(www.error, 100), Assets.scripts.Utility.ErrorSeverity.Danger, "Login", Assets.scripts.Utility.ErrorCategory.Ethernet, false);
                }
                else
                {
                    this._ErrorDialog.ShowError(Static_FixedVariable.Message_PointLogLoad, Static_Function.TruncateLongString(www.error, 100), Assets.scripts.Utility.ErrorSeverity.Warning, "Reload", Assets.scripts.Utility.ErrorCategory.Server, false);
                }

            }
        }
    }

    public void CloseScene()
    {
        // The return scene is looked up by the numeric id of the currently selected game type.
        SceneManager.LoadScene(Static_FixedVariable.SceneNameByGameTypeID((int)Static_RuntimeVariable.SelectedGameType));
    }

    public void OnSystemError_Handler(Assets.scripts.Utility.ErrorCategory errorCategory)
    {
        // Only Ethernet, Server and Danger change scene; all other categories just close the
        // dialog.
        switch (errorCategory)
        {
            case Assets.scripts.Utility.ErrorCategory.Ethernet:
                SceneManager.LoadScene(Static_FixedVariable.SceneName_Login);
                break;
            case Assets.scripts.Utility.ErrorCategory.Server:
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                break;
            case Assets.scripts.Utility.ErrorCategory.Danger:
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                break;
            case Assets.scripts.Utility.ErrorCategory.Warning:
                break;
            case Assets.scripts.Utility.ErrorCategory.Printer:
                break;
            case Assets.scripts.Utility.ErrorCategory.Password:
                break;
            case Assets.scripts.Utility.ErrorCategory.Update:
                break;
            case Assets.scripts.Utility.ErrorCategory.Gift:
                break;
            case Assets.scripts.Utility.ErrorCategory.Settings:
                break;
            default:
                break;
        }
        this._ErrorDialog.CloseError();
    }

    void Update()
    {
        if (Input.anyKeyDown)
        {
            KeyboardFunction();
        }
    }

    void KeyboardFunction()
    {
        // While input is locked, key presses are ignored, including the close key.
        if (Static_RuntimeVariable.LockUserInput)
            return;

        if (Input.GetKeyDown(Static_Keyboard.Key_Close))
        {
            CloseScene();
        }
    }
}
