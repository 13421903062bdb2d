/*
 * Runs a retailer's ticket screen. A tab switch, button press or key press starts a coroutine that
 * sends the shared common request to a web service. Depending on the call, the reply is bound to a
 * grid, replaces the stored balance, shows a popup or is printed. Every web coroutine follows one
 * path: serialize Static_RuntimeVariable.Common_Request, format a URL, wait for the reply, then
 * branch on success, network error or server error. Error dialogs carry an ErrorCategory, and
 * OnSystemError_Handler later turns that category into a scene load or simply closes the dialog.
 */
using Assets.scripts.Print;
using Assets.scripts.Utility;
using Models;
using Newtonsoft.Json;
using Static;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TicketDetails : MonoBehaviour
{
    [SerializeField] popupScript _PopupMessageBox;
    [SerializeField] ErrorMessageBox _ErrorDialog;
    [SerializeField] TicketGridAdapter _TicketGrid;
    [SerializeField] ResultHistory      _ResultWindow;
    [SerializeField] RetailerReport     _ReportWindow;
    [SerializeField] TicketItemDetails  _DetailsWindow;
    [SerializeField] PrintHandler printController;
    [SerializeField] PointLogGridAdapter grid;
    [SerializeField] TabController _tabController;
    /// <summary>
    /// Maps the selected tab index to a loader: 0 loads tickets, 1 the report, 2 results and 3 the
    /// point log. Any other index does nothing.
    /// </summary>
    public void TabLoad()
    {
        switch(_tabController.selectedIndex)
        {
            case 0:
                // * First Tab is a ticket details 
                if(_TicketGrid != null)
                {
                    // LCard and RouletteSpin ask for every ticket of the day; all other game types
                    // ask for unclaimed tickets only.
                    if(Static_RuntimeVariable.SelectedGameType == GameType.LCard || Static_RuntimeVariable.SelectedGameType == GameType.RouletteSpin)
                    {
                        StartCoroutine(CollectTicketList(false));
                    }
                    else
                    {
                        StartCoroutine(CollectTicketList(true));
                    }
                }
                break;
            case 1:
                ButtonClick_ShowReport();
                break;
            case 2:
                ButtonClick_ShowResult();
                break;
            case 3:
                ButtonClick_ShowLogData();
                break;
        }
    }

    public void Start()
    {
        // Overwrites the serialized reference. If the scene has no PrintHandler it becomes null,
        // and each print call below is skipped by its null check.
        printController = FindObjectOfType<PrintHandler>();
        if (printController != null)
        {
            // The popup is assigned before ConnectPrinter runs, so the printer already has this
            // screen's popup when it connects.
            printController.popupMsg = _PopupMessageBox;
            printController.ConnectPrinter();
        }
        
    }
    // Button Actions
    public void ButtonClick_BackToGame()
    {
        // The scene to return to is looked up by the integer value of the selected game type.
        SceneManager.LoadScene(Static_FixedVariable.SceneNameByGameTypeID((int)Static_RuntimeVariable.SelectedGameType));
    }
    public void ButtonClick_PrintTicket(int ticketID)
    {
        StartCoroutine(DetailsTicketForReprint(ticketID));
    }
    public void ButtonClick_ShowReport()
    {
        _ReportWindow.ShowReport(0);
    }
    public void ButtonClick_ShowResult()
    {
        _ResultWindow.ShowResultWindow();
    }
    public void ButtonClick_DetailsTicket(int ticketID)
    {
        _DetailsWindow.ShowWindow(ticketID);
    }
    public void ButtonClick_ClaimTicket(int ticketID)
    {
        StartCoroutine(ClaimTicket(ticketID));
    }
    public void ButtonClick_AllClaimTicket()
    {
        StartCoroutine(ClaimTicketAll());
    }
    public void ButtonClick_LoadAllTicket()
    {
        // Passes false for the unclaimed-only flag, so this lists all of today's tickets whatever
        // the game type.
        StartCoroutine(CollectTicketList(false));
    }
    public void ButtonClick_CancelTicket(int ticketID)
    {
        StartCoroutine(CancelTicket(ticketID));
    }
    public void ButtonClick_ShowLogData()
    {
        // Only the date part of the current local time reaches the URL, because LoadLogData
        // formats it as yyyy-MM-dd.
        StartCoroutine(LoadLogData(DateTime.Now));
    }

    // Web Api Start
    public IEnumerator CollectTicketList(bool UnclaimOnly)
    {
        // The common request goes out as a UTF-8 JSON body attached through an upload handler,
        // even though the request is built with Get. Each web coroutine here does the same.
        byte[] myData = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
        // The template receives today's date as yyyy-MM-dd and the flag through bool formatting,
        // which gives True or False.
        string URL = string.Format(Static_ServiceVariable.ServiceURL_RetailerTicketList, DateTime.Now.Date.ToString("yyyy-MM-dd"), UnclaimOnly);
        using (UnityWebRequest www = UnityWebRequest.Get(URL))
        {

            www.certificateHandler = new AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
            
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(myData);
            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
            
            yield return www.SendWebRequest();

            // A null error means the transfer and the HTTP status both succeeded; only then is the
            // body parsed.
            if (www.error == null)
            {
                RetailerTicketList_Response result = JsonConvert.DeserializeObject<RetailerTicketList_Response>(www.downloadHandler.text);
                // An empty list is bound too, so tickets no longer listed leave the grid.
                if (result.Status)
                {
                    // Newest first: IDs 3, 7, 5 bind as 7, 5, 3. The grid's Data is also what
                    // DetailsTicketForReprint searches for a ticket's header fields, so a ticket
                    // must be listed here before it can be reprinted.
                    _TicketGrid.BindDataToGrid(result.datalist.OrderByDescending(x => x.TicketID).ToList());
                }
            }
            else if(www.isNetworkError)
            {
                // The Ethernet category makes OnSystemError_Handler load the Login scene. A server
                // error below uses Warning, which only closes the dialog.
                _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_Function.TruncateLongString(www.error,100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet);
            }
            else//server error
            {
                _ErrorDialog.ShowError(Static_FixedVariable.Message_TicketDataLoad, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Warning);
            }
        }
    }
    IEnumerator ClaimTicket(int TicketID)
    {
        byte[] myData = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
        // The retailer's AutoClaim value is placed in the claim URL together with the ticket ID.
        string URL = string.Format(Static_ServiceVariable.ServiceURL_TicketClaim, TicketID.ToString(), Static_RuntimeVariable.Retailer_Data.AutoClaim);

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
                TicketClaim_Response result = JsonConvert.DeserializeObject<TicketClaim_Response>(www.downloadHandler.text);
                if (result.Status)
                {
                    // The balance returned by the server replaces the local value rather than
                    // being adjusted locally.
                    Static_RuntimeVariable.Retailer_Data.Balance = result.Balance;
                    _PopupMessageBox.ShowPopup(result.Message, ErrorSeverity.Success);
                    // The success popup is shown before printing. The print call parses the draw
                    // and claim times with Convert.ToDateTime.
                    if (printController != null) printController.PrintClaim(result.DrawName, TicketID, result.GameID, Convert.ToDateTime(result.DrawTime), result.PlayAmt, result.ClaimAmt, Convert.ToDateTime(result.ClaimTime));
                }
                else
                {
                    _PopupMessageBox.ShowPopup(result.Message, ErrorSeverity.Warning);
                }
            }
            else if (www.isNetworkError)
            {
                _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet);
            }
            else//server error
            {
                _ErrorDialog.ShowError(Static_FixedVariable.Message_TicketClaimError, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Warning);
            }
        }
    }
    /// <summary>
    /// Claims everything in one request. It sends no ticket ID, and nothing is printed on success.
    /// </summary>
    IEnumerator ClaimTicketAll()
    {
        string URL = Static_ServiceVariable.ServiceURL_TicketClaimAll;
        byte[] myData = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));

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
                TicketClaim_Response result = JsonConvert.DeserializeObject<TicketClaim_Response>(www.downloadHandler.text);
                // A null result, as JsonConvert gives for an empty body, skips both popups without
                // any message.
                if (result!=null && result.Status)
                {
                    Static_RuntimeVariable.Retailer_Data.Balance = result.Balance;
                    _PopupMessageBox.ShowPopup(result.Message, ErrorSeverity.Success);
                }
                else if (result != null)
                {
                    _PopupMessageBox.ShowPopup(result.Message, ErrorSeverity.Warning);
                }
            }
            else if (www.isNetworkError)
            {
                _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet);
            }
            else//server error
            {
                _ErrorDialog.ShowError(Static_FixedVariable.Message_TicketClaimError, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Warning);
            }
        }
    }

    /// <summary>
    /// Unlike the other calls, any request error here, network or server, shows only a danger popup
    /// and never opens the error dialog, so no scene change follows.
    /// </summary>
    IEnumerator CancelTicket(int TicketID)
    {
        byte[] myData = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
        string URL = string.Format(Static_ServiceVariable.ServiceURL_TicketCancel, TicketID.ToString());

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
                TicketClaim_Response result = JsonConvert.DeserializeObject<TicketClaim_Response>(www.downloadHandler.text);
                if (result.Status)
                {
                    // As with a claim, the server's balance replaces the stored one.
                    Static_RuntimeVariable.Retailer_Data.Balance = result.Balance;  
                    // Here the cancel slip is printed before the success popup, the reverse of the
                    // claim order.
                    if (printController != null) printController.PrintCancel(result.DrawName, TicketID, result.GameID, Convert.ToDateTime(result.DrawTime), result.PlayAmt, Convert.ToDateTime(result.CancelTime));
                    _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_CancelSucceeded, ErrorSeverity.Success);
                }
                else
                {
                    _PopupMessageBox.ShowPopup(result.Message, ErrorSeverity.Warning);
                }
            }
            else//server error
            {
                _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_TicketCancelError, ErrorSeverity.Danger);
            }
        }

    }

    /// <summary>
    /// A reprint merges two sources: item lines come from the details service, while game name,
    /// game ID, draw time, ticket time and sale point come from the row already in the ticket grid.
    /// </summary>
    IEnumerator DetailsTicketForReprint(int TicketID)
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
                RetailerTicketList_Response.RetailerTicketList tickInfo;
                List<TicketPost_Request.TicketDetails> details;
                bool DefaultPrinterFormat = true;
                if (result.Status)
                {
                    // Searches the grid's current data by ticket ID; if that ticket is not listed
                    // there, tickInfo is null.
                    tickInfo = _TicketGrid.Data.FirstOrDefault(x => x.TicketID == TicketID);
                    // Qnty and Point are converted to decimal to fit the print request's line
                    // model.
                    details = result.datalist.Select(x => new TicketPost_Request.TicketDetails
                    {
                        Item= x.Item,
                        Qnty = Convert.ToDecimal(x.Qnty),
                        Point = Convert.ToDecimal(x.Point)
                    }).ToList();
                    if (Static_RuntimeVariable.SelectedGameType == GameType.LCHorse)
                    {
                        // For LCHorse each item gets a dash and its horse name appended, so item 5
                        // becomes "5-" plus the name for 5. The non-default printer layout is then
                        // selected.
                        details.ForEach(x => { x.Item = x.Item + "-" + Static_Function.GetHorseNameByResult(x.Item); });
                        DefaultPrinterFormat = false;
                    }
                    if (printController != null)
                    {
                        // Lines print sorted by item text, so "10" comes before "9". The grid
                        // row's ticket ID is passed as the ticket number string.
                        printController.PrintTicket(tickInfo.GameName, tickInfo.GameID, tickInfo.DrawTime, tickInfo.TicketTime, tickInfo.SalePoint,
                            details.OrderBy(x => x.Item).ToList(), tickInfo.TicketID.ToString(), needPrint: true, DefaultPrinterFormat:DefaultPrinterFormat);
                    }
                }

            }
            else if (www.isNetworkError)
            {
                _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet);
            }
            else//server error
            {
                // The Server category makes OnSystemError_Handler reload the current scene.
                _ErrorDialog.ShowError(Static_FixedVariable.Message_TicketDetailsError, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Server);
            }
        }
    }

    public IEnumerator LoadLogData(DateTime logDate)
    {
        byte[] myData = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
        string URL = string.Format(Static_ServiceVariable.ServiceURL_PointLogList, logDate.ToString("yyyy-MM-dd"));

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
                PointLogList_Response result = JsonConvert.DeserializeObject<PointLogList_Response>(www.downloadHandler.text);
                if (result.Status)
                {
                    // Log entries bind newest first, sorted by DnT descending.
                    grid.BindDataToGrid(result.datalist.OrderByDescending(x => x.DnT).ToList());
                }
            }
            else if (www.isNetworkError)
            {
                _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet);
            }
            else//server error
            {
                _ErrorDialog.ShowError(Static_FixedVariable.Message_PointLogLoad, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Server);
            }
        }
    }
    //Web API End

    public void OnSystemError_Handler(ErrorCategory errorCategory)
    {
        // Ethernet returns to Login, Server and Danger reload the current scene, and every other
        // listed category only closes the dialog.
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
        // SceneManager.LoadScene takes effect on the next frame, so the dialog is still closed
        // here in every case.
        _ErrorDialog.CloseError();

    }

    // Keyboard Input Start
    void Update()
    {

        // Keyboard handling runs only on frames where some key went down.
        if (Input.anyKeyDown)
        {
            KeyboardFunction();
        }
    }
    void KeyboardFunction()
    {

        // While LockUserInput is set, all shortcuts on this screen are ignored.
        if (Static_RuntimeVariable.LockUserInput)
        {
            return;
        }

        // Both the close key and the game navigation key lead back to the game scene.
        if (Input.GetKeyDown(Static_Keyboard.Key_Close))
        {
            ButtonClick_BackToGame();
            return;
        }
        if (Input.GetKeyDown(Static_Keyboard.Key_NavGame))
        {
            ButtonClick_BackToGame();
            return;
        }
    }


}
