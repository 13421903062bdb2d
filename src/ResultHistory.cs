/*
 * Shows the draw results for one day. It fetches them from the result-list service and binds them
 * to a grid adapter. Start picks the grid's row prefab from the selected game type and initialises
 * the grid. ShowResultWindow (for today) or LoadResult (for the picker's date) then starts
 * CollectResultData, which sends the shared common request, sorts the returned rows newest draw
 * first and passes them to the grid. On failure the error dialog opens with a category, and
 * OnSystemError_Handler maps that category to a scene load before closing the dialog.
 */
using Assets.scripts.Utility;
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using Models;
using Newtonsoft.Json;
using Static;
using System;
using System.Collections;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class ResultHistory : MonoBehaviour
{
    [SerializeField]
    private  ResultHistGridAdapter grid;
    [SerializeField]
    public ErrorMessageBox _ErrorDialog;
    [SerializeField]
    public DateSelector _SelectedDate;
    [SerializeField]
    private RectTransform RowPrefab100D;
    [SerializeField]
    private RectTransform RowPrefabNormal;
    
    // Start is called before the first frame update
    void Start()
    {
        GridCellPrefabSwitch();
    }

    /// <summary>
    /// Game type G100D gets its own row layout, and every other type shares the normal one. In both
    /// branches the prefab is set before Init, so the grid builds its cells from the chosen layout.
    /// </summary>
    public void GridCellPrefabSwitch()
    {
        if (Static_RuntimeVariable.SelectedGameType == GameType.G100D)
        {
            grid.Parameters.Grid.CellPrefab = RowPrefab100D;
            grid.Init();
        }
        else
        {
            grid.Parameters.Grid.CellPrefab = RowPrefabNormal;
            grid.Init();
        }
            
    }

    public void LoadResult()
    {
        StartCoroutine(CollectResultData(_SelectedDate.SelectedDate));
    }

    public void CloseWindow()
    {
        gameObject.SetActive(false);
    }
    public void ShowResultWindow()
    {
        // The object is activated before the coroutine starts because Unity cannot start a
        // coroutine on an inactive GameObject.
        gameObject.SetActive(true);
        var todayDate = System.DateTime.Now;
        StartCoroutine(CollectResultData(todayDate));
    }

    public IEnumerator CollectResultData(System.DateTime date)
    {
        // The UTF-8 encoded common request is sent as the request body. Only the date in the URL
        // changes between calls, and it is formatted as yyyy-MM-dd, so the time of day from
        // DateTime.Now is dropped.
        var bytes = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));

        var URL = string.Format(Static_ServiceVariable.ServiceURL_ResultList, date.ToString("yyyy-MM-dd"));
        using (var uwr = UnityWebRequest.Get(URL))
        {
            uwr.certificateHandler = new AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
            uwr.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            uwr.downloadHandler = new DownloadHandlerBuffer();
            uwr.uploadHandler = new UploadHandlerRaw(bytes);
            uwr.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
            yield return uwr.SendWebRequest();

            if (uwr.error == null)
            {
                var response = JsonConvert.DeserializeObject<GetRecentResult_Response>(uwr.downloadHandler.text);
               
                // When Status is false nothing changes: the grid keeps its previous rows and no
                // error is shown.
                if (response.Status == true)
                {
                    grid.BindDataToGrid(response.datalist.OrderByDescending(x=> x.DrawTime).ToList());
                }

            }
            else
            {
                // Network-level failures are tagged Ethernet, and OnSystemError_Handler turns that
                // into a return to the login scene. Other errors, such as HTTP error responses,
                // are tagged Server and reload the current scene.
                if (uwr.isNetworkError)
                {
                    _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_Function.TruncateLongString(uwr.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet);
                }
                else
                {
                    _ErrorDialog.ShowError(Static_FixedVariable.Message_TicketDataLoad, Static_Function.TruncateLongString(uwr.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Server);
                }
            }
        }

    }

   

    public void OnSystemError_Handler(ErrorCategory errorCategory)
    {
        // Only Ethernet, Server and Danger load a scene; every other category falls through to
        // closing the dialog.
        switch (errorCategory)
        {
            case ErrorCategory.Ethernet:
                SceneManager.LoadScene(Static_FixedVariable.SceneName_Login);
                break;
            case ErrorCategory.Server:
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                break;
            case ErrorCategory.Danger:
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                break;
            case ErrorCategory.Warning:
                break;
            case ErrorCategory.Printer:
                break;
            case ErrorCategory.Password:
                break;
            case ErrorCategory.Update:
                break;
            case ErrorCategory.Gift:
                break;
            case ErrorCategory.Settings:
                break;
            default:
                break;
        }
        _ErrorDialog.CloseError();
    }
}
