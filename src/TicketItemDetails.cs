/*
 * Shows a window listing the item lines of one ticket. ShowWindow activates the window, clears the
 * grid with an empty list, then starts a coroutine that fetches the ticket's details and binds
 * them. The common request is sent as the JSON body, as on the ticket screen. Request errors open
 * a dialog, and OnSystemError_Handler turns the dialog's category into a Login load, a scene
 * reload or just closing the dialog.
 */
using Assets.scripts.Utility;
using Models;
using Newtonsoft.Json;
using Static;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class TicketItemDetails : MonoBehaviour
{
    [SerializeField] TicketItemGridAdapter grid;
    [SerializeField] public ErrorMessageBox _ErrorDialog;
    /// <summary>
    /// One empty list is kept for clearing the grid, so a previous ticket's lines disappear while
    /// the next request is in flight.
    /// </summary>
    List<RetailerTicketDetails_Response.RetailerTicketDetails> blankDetailsList = new List<RetailerTicketDetails_Response.RetailerTicketDetails>();
    public void CloseWindow ()
    {
        gameObject.SetActive(false);
    }
    public void ShowWindow (int TicketID)
    {
        gameObject.SetActive(true);
        // The grid is cleared before the request starts, so it stays empty when the reply fails or
        // its Status is false.
        grid.BindDataToGrid(blankDetailsList);
        StartCoroutine(DetailsTicket(TicketID));
    }

    IEnumerator DetailsTicket(int TicketID)
    {
        byte[] myData = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
        string URL = string.Format(Static_ServiceVariable.ServiceURL_RetailerTicketDetails, TicketID.ToString());

        using (UnityWebRequest www = UnityWebRequest.Get(URL))
        {
            www.certificateHandler = new AcceptAllCertificatesSignedWithASpecificKeyPublicKey();

            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(myData);
            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);

            yield return www.SendWebRequest();

            if (www.error == null)
            {
                RetailerTicketDetails_Response result = JsonConvert.DeserializeObject<RetailerTicketDetails_Response>(www.downloadHandler.text);
                if (result.Status)
                {
                    grid.BindDataToGrid(result.datalist);
                }

            }
            else if (www.isNetworkError)
            {
                // A network error uses Ethernet, which makes OnSystemError_Handler load the Login
                // scene.
                _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet);
            }
            else//server error
            {
                // A server error uses Server, which makes OnSystemError_Handler reload the active
                // scene.
                _ErrorDialog.ShowError(Static_FixedVariable.Message_TicketDetailsError, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Server);
            }
        }
    }
    public void OnSystemError_Handler(ErrorCategory errorCategory)
    {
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

        }
        _ErrorDialog.CloseError();

    }
}
