/*
 * Lets an operator type or scan a ticket barcode and send a claim or cancel request for it to a
 * web service. The number can reach the input field in three ways: typed, passed to
 * ShowWindowWithTicketID, or written by the QR decoder through CameraCaptureFinished. ClaimProcess
 * and CancelProcess strip and parse it, then start the ClaimTicket or CancelTicket coroutine. Each
 * coroutine posts the shared Common_Request as JSON, stores the returned balance in Retailer_Data,
 * shows a popup and prints a slip through whichever game controller ToggleWindow last found.
 * Keyboard shortcuts are polled in Update while the window is active.
 */
using frame8.Logic.Misc.Visual.UI.MonoBehaviours;

using Newtonsoft.Json;

using QRCode;

using System;
using System.Collections;
using System.Text;

using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// The serialized references must be wired in the scene; the code null-checks only e_qrController
/// and scanLineObj before use.
/// </summary>
public class ClaimWindow : MonoBehaviour
{
    /// <summary>
    /// Holds the ticket number as typed or scanned; it is cleared when the window opens or capture
    /// is toggled, and it is parsed only when a claim or cancel is submitted.
    /// </summary>
    [SerializeField]
    public InputField _BarcodeField;

    /// <summary>
    /// Set by ToggleWindow through a scene search; when non-null it takes precedence over
    /// gameController for printing, balance refresh and error dialogs.
    /// </summary>
    private Assets.scripts.Games.GameController100D gameController100D;

    /// <summary>
    /// Used only when gameController100D is null; both fields stay null until ToggleWindow has run
    /// at least once.
    /// </summary>
    private Assets.scripts.Games.GameController gameController;

    [SerializeField]
    private Button StartStopBtn;

    [SerializeField]
    private QRCodeDecodeController e_qrController;

    [SerializeField]
    private GameObject scanLineObj;

    [SerializeField]
    public popupScript _PopupMessageBox;

    [SerializeField]
    public Button CancelButton;

    [SerializeField]
    public Button ClaimButton;

    #region "Event"

    /// <summary>
    /// Hooks the decoder's result event once, so each finished scan writes its text into the
    /// barcode field through CameraCaptureFinished.
    /// </summary>
    private void Start()
    {
        //Listen for finished QR scans
        if (e_qrController != null)
            e_qrController.onQRScanFinished += CameraCaptureFinished;
    }


    /// <summary>
    /// Shows or hides the window and refreshes the cached game controllers; ShowWindowWithTicketID
    /// and the close key both go through here.
    /// </summary>
    public void ToggleWindow(bool IsActive)
    {
        //Need to reset the barcode data
        this.gameObject.SetActive(IsActive);

        // Checks activeInHierarchy rather than IsActive, so the field is cleared only when the
        // window is really visible; under an inactive parent the old text stays.
        if(this.gameObject.activeInHierarchy)
        {
            this._BarcodeField.text = string.Empty;
        }

        // Looked up on every toggle, closing included, so the claim and cancel coroutines use the
        // controllers present in the current scene.
        gameController = FindObjectOfType<Assets.scripts.Games.GameController>();
        gameController100D = FindObjectOfType<Assets.scripts.Games.GameController100D>();

        // Starts the camera only when opening and only if it is not already playing, with Reset
        // before StartWork as in StarStopCaptureBarcode.
        if(IsActive && e_qrController != null && !e_qrController.e_DeviceController.isPlaying)
        {
            e_qrController.Reset();
            e_qrController.StartWork();
        }

        // On close, keyboard focus goes back to the scene's GameKeyboardController, if there is
        // one.
        if(!IsActive)
        {
            GameKeyboardController gameKeyboardController = FindObjectOfType<GameKeyboardController>();

            if(gameKeyboardController != null)
            {
                gameKeyboardController.FocusCurrentPosition();
            }
        }
    }


    /// <summary>
    /// Polls every frame but calls KeyboardFunction only on a frame where some key went down.
    /// </summary>
    private void Update()
    {
        if (Input.anyKeyDown)
        {
            KeyboardFunction();
        }
    }

    private void KeyboardFunction()
    {
        // Returns at once while the window is hidden, so none of these shortcuts act outside this
        // window.
        if (!this.gameObject.activeInHierarchy) return;
        else
        {
            //Close
            if (Input.GetKeyDown(Static.Static_Keyboard.Key_Close))
            {
               //Close
               this.ToggleWindow(false);
            }

            // The close key is handled above this lock check, so the window can still be closed
            // while LockUserInput is set; the claim and cancel keys cannot fire.
            if (Static.Static_RuntimeVariable.LockUserInput) return;


            //Claim
            if (Input.GetKeyDown(Static.Static_Keyboard.Key_Claim))
            {
                // Claim and cancel keys are checked independently, so both requests start if both
                // keys go down in the same frame.
                ClaimProcess();
            }

            //Cancel
            if (Input.GetKeyDown(Static.Static_Keyboard.Key_CancelTicket))
            {
                CancelProcess();
            }
        }
    }

    #endregion

    #region "Function"

    /// <summary>
    /// Entry point for the claim button and key: refuses while input is locked, then validates the
    /// barcode before any request.
    /// </summary>
    public void ClaimProcess()
    {
        if (Static.Static_RuntimeVariable.LockUserInput) return;

        int BarcodeNo = 0;
        // Upper-cases the field, removes every occurrence of Key_Barcode's string form, trims and
        // parses an int; for example " 12345 " with no key text in it gives 12345. Letters, an
        // empty field or a number beyond int range leave BarcodeNo at 0.
        int.TryParse(this._BarcodeField.text.ToUpper().Replace(Static.Static_Keyboard.Key_Barcode.ToString(), string.Empty).Trim(), out BarcodeNo);

        //Validate input barcode first
        if (BarcodeNo == 0)
        {
            //Error
            _PopupMessageBox.ShowPopup(Static.Static_FixedVariable.Message_InputBarcode, Assets.scripts.Utility.ErrorSeverity.Warning);
            return;
        }

        // Only a nonzero parsed number reaches here; negative values such as -5 also pass the zero
        // check.
        StartCoroutine(ClaimTicket(BarcodeNo));
    }


    /// <summary>
    /// Opens the window pre-filled for claiming: the claim button is shown and the cancel button
    /// hidden, and nothing is sent until ClaimProcess runs.
    /// </summary>
    public void ShowWindowWithTicketID(string barcode)
    {
        if (Static.Static_RuntimeVariable.LockUserInput) return;

        //Show the claim button and hide the cancel button
        ClaimButton.gameObject.SetActive(true);

        CancelButton.gameObject.SetActive(false);

        // ToggleWindow(true) clears the field, so the text must be written after this call, not
        // before it.
        this.ToggleWindow(true);
        // Stores the text upper-cased, stripped of Key_Barcode's string form and trimmed; it is
        // parsed again only when submitted.
        this._BarcodeField.text = barcode.ToUpper().Replace(Static.Static_Keyboard.Key_Barcode.ToString(), string.Empty).Trim();
    }

    /// <summary>
    /// Same lock check, parsing and zero test as ClaimProcess; only the coroutine it starts
    /// differs.
    /// </summary>
    public void CancelProcess()
    {
        if (Static.Static_RuntimeVariable.LockUserInput) return;

        int BarcodeNo = 0;
        int.TryParse(this._BarcodeField.text.ToUpper().Replace(Static.Static_Keyboard.Key_Barcode.ToString(), string.Empty).Trim(), out BarcodeNo);

        //Validate input barcode first
        if (BarcodeNo == 0)
        {
            //Error
            _PopupMessageBox.ShowPopup(Static.Static_FixedVariable.Message_InputBarcode, Assets.scripts.Utility.ErrorSeverity.Warning);
            return;
        }

        //Cancel
        StartCoroutine(CancelTicket(BarcodeNo));
    }



    /// <summary>
    /// Sends one claim request for TicketID and handles the reply when it arrives; as a coroutine
    /// it lets frames continue while the request is in flight.
    /// </summary>
    private IEnumerator ClaimTicket(int TicketID)
    {
        // The body is the shared Common_Request serialized to JSON and encoded as UTF-8; claim and
        // cancel send the same body.
        byte[] bytes = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static.Static_RuntimeVariable.Common_Request));

        // The ticket number and the retailer's AutoClaim setting fill the ServiceURL_TicketClaim
        // placeholders, in that order.
        string EndPoint_Url = string.Format(Static.Static_ServiceVariable.ServiceURL_TicketClaim, TicketID.ToString(), Static.Static_RuntimeVariable.Retailer_Data.AutoClaim);

        // The using block disposes the request only after the coroutine resumes and the reply has
        // been handled.
        using (UnityWebRequest www = UnityWebRequest.Get(EndPoint_Url))
        {
            www.certificateHandler = new Assets.scripts.Utility.AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
            // UnityWebRequest.timeout is in seconds; a request that runs past it ends with an
            // error and takes the else branch below.
            www.timeout = Static.Static_ServiceVariable.ServiceRequestTimeout;

            www.downloadHandler = new DownloadHandlerBuffer();
            // The upload handler makes this GET carry the JSON body, and the header set next
            // labels its content type.
            www.uploadHandler = new UploadHandlerRaw(bytes);

            www.SetRequestHeader(Static.Static_ServiceVariable.ServiceRequestContentHeader, Static.Static_ServiceVariable.ServiceRequestContentType);

            yield return www.SendWebRequest();

            // A null error means the transfer itself succeeded; the service's own verdict is then
            // read from Response.Status.
            if (www.error == null)
            {
                Models.TicketClaim_Response Response = JsonConvert.DeserializeObject<Models.TicketClaim_Response>(www.downloadHandler.text);

               // The balance is written into Retailer_Data before the popup, the print and
               // RefreshBalance(0) run.
               if (Response.Status)
               {
                   //Refresh Balance
                   Static.Static_RuntimeVariable.Retailer_Data.Balance = Response.Balance;

                   //Show Popup
                   _PopupMessageBox.ShowPopup(Response.Message, Assets.scripts.Utility.ErrorSeverity.Success);

                   //Print Claim
                    if (gameController100D == null)
                    {
                        // With no printController the slip is skipped, but the balance refresh
                        // below still runs.
                        if (gameController.printController != null)
                        {
                            // If DrawTime and ClaimTime arrive as text, Convert.ToDateTime parses
                            // them with the current culture and throws on text it cannot read.
                            gameController.printController.PrintClaim(Response.DrawName, TicketID, Response.GameID, Convert.ToDateTime(Response.DrawTime), Response.PlayAmt, Response.ClaimAmt, Convert.ToDateTime(Response.ClaimTime));
                        }

                        //Refresh Data
                        gameController._HealthBar.RefreshBalance(0);
                    }
                    else
                    {
                        // Same steps for the 100D controller, which is used whenever ToggleWindow
                        // found one.
                        if (gameController100D.printController != null)
                        {
                            gameController100D.printController.PrintClaim(Response.DrawName, TicketID, Response.GameID, Convert.ToDateTime(Response.DrawTime), Response.PlayAmt, Response.ClaimAmt, Convert.ToDateTime(Response.ClaimTime));
                        }

                        //Refresh Data
                        gameController100D._HealthBar.RefreshBalance(0);
                    }
                }
               else
               {
                   //Show Error
                   _PopupMessageBox.ShowPopup(Response.Message, Assets.scripts.Utility.ErrorSeverity.Warning);
               }
            }
            else
            {
                //Check network error
               if (www.result == UnityWebRequest.Result.ConnectionError)
               {
                    // ConnectionError means the server could not be reached; it gets a Danger
                    // dialog in the Ethernet category, while every other error gets the Warning
                    // dialog below.
                    if (gameController100D == null)
                    {
                        // The transport error text goes through TruncateLongString with a limit of
                        // 100 before it is displayed.
                        gameController._ErrorDialog.ShowError(Static.Static_FixedVariable.Error_Code_NetworkIssue, Static.Static_Function.TruncateLongString(www.error, 100), Assets.scripts.Utility.ErrorSeverity.Danger, "Login", Assets.scripts.Utility.ErrorCategory.Ethernet, false);
                    }
                    else
                    {
                        gameController100D._ErrorDialog.ShowError(Static.Static_FixedVariable.Error_Code_NetworkIssue, Static.Static_Function.TruncateLongString(www.error, 100), Assets.scripts.Utility.ErrorSeverity.Danger, "Login", Assets.scripts.Utility.ErrorCategory.Ethernet, false);
                    }
               }
               else
               {
                    // Protocol and data errors, such as an HTTP error status, land here with the
                    // claim-error message at Warning level.
                    if (gameController100D == null)
                    {
                        gameController._ErrorDialog.ShowError(Static.Static_FixedVariable.Message_TicketClaimError, Static.Static_Function.TruncateLongString(www.error, 100), Assets.scripts.Utility.ErrorSeverity.Warning, "Reload", Assets.scripts.Utility.ErrorCategory.Warning, false);
                    }
                    else
                    {
                        gameController100D._ErrorDialog.ShowError(Static.Static_FixedVariable.Message_TicketClaimError, Static.Static_Function.TruncateLongString(www.error, 100), Assets.scripts.Utility.ErrorSeverity.Warning, "Reload", Assets.scripts.Utility.ErrorCategory.Warning, false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Cancel counterpart of ClaimTicket: same body, header and timeout, but the URL takes only the
    /// ticket number, and every transport error shows one Danger popup instead of an error dialog.
    /// </summary>
    private IEnumerator CancelTicket(int TicketID)
    {
        byte[] bytes = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static.Static_RuntimeVariable.Common_Request));

        string EndPoint_Url = string.Format(Static.Static_ServiceVariable.ServiceURL_TicketCancel, TicketID.ToString());

        using (UnityWebRequest www = UnityWebRequest.Get(EndPoint_Url))
        {
            www.certificateHandler = new Assets.scripts.Utility.AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
            www.timeout = Static.Static_ServiceVariable.ServiceRequestTimeout;

            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(bytes);

            www.SetRequestHeader(Static.Static_ServiceVariable.ServiceRequestContentHeader, Static.Static_ServiceVariable.ServiceRequestContentType);

            yield return www.SendWebRequest();

            if (www.error == null)
            {
                Models.TicketClaim_Response Response = JsonConvert.DeserializeObject<Models.TicketClaim_Response>(www.downloadHandler.text);

               // Here the balance refresh runs before printing and the success popup comes last,
               // the reverse of ClaimTicket's order.
               if (Response.Status)
               {
                   //Refresh Balance
                   Static.Static_RuntimeVariable.Retailer_Data.Balance = Response.Balance;

                   //Refresh Data
                   if (gameController100D == null)
                    {
                        gameController._HealthBar.RefreshBalance(0);
                   
                        //Print Cancel
                        if (gameController.printController != null)
                        {
                            // The cancel slip carries CancelTime and no claim amount; the same
                            // Convert.ToDateTime parsing applies as for the claim slip.
                            gameController.printController.PrintCancel(Response.DrawName, TicketID, Response.GameID, Convert.ToDateTime(Response.DrawTime), Response.PlayAmt, Convert.ToDateTime(Response.CancelTime));
                        }
                    }
                    else
                    {
                        gameController100D._HealthBar.RefreshBalance(0);
                   
                        //Print Cancel
                        if (gameController100D.printController != null)
                        {
                            gameController100D.printController.PrintCancel(Response.DrawName, TicketID, Response.GameID, Convert.ToDateTime(Response.DrawTime), Response.PlayAmt, Convert.ToDateTime(Response.CancelTime));
                        }
                    }
                    
                   //Show Popup
                   _PopupMessageBox.ShowPopup(Response.Message, Assets.scripts.Utility.ErrorSeverity.Success);
               }
               else
               {
                   //Show Error
                   _PopupMessageBox.ShowPopup(Response.Message, Assets.scripts.Utility.ErrorSeverity.Warning);
               }
            }
            else
            {
                //Show Error
               _PopupMessageBox.ShowPopup(Static.Static_FixedVariable.Message_TicketCancelError, Assets.scripts.Utility.ErrorSeverity.Danger);
            }
        }
    }


    /// <summary>
    /// Starts or stops camera scanning depending on whether the device is playing, clearing the
    /// field first either way; the button reads "stop capture" while scanning.
    /// </summary>
    public void StarStopCaptureBarcode()
    {
        // With no decoder assigned nothing happens, and the field is not cleared either.
        if (e_qrController == null) return;

        this._BarcodeField.text = string.Empty;

        if (e_qrController.e_DeviceController.isPlaying)
        {
            e_qrController.StopWork();

            if (scanLineObj != null) scanLineObj.SetActive(false);

            // GetComponentInChildren finds the first Text under the button, so the label must be a
            // Text on StartStopBtn or one of its children.
            StartStopBtn.GetComponentInChildren<Text>().text = "start capture";
        }
        else
        {
            // Reset comes before StartWork, the same start sequence ToggleWindow uses.
            e_qrController.Reset();
            e_qrController.StartWork();

            if (scanLineObj != null) scanLineObj.SetActive(true);

            StartStopBtn.GetComponentInChildren<Text>().text = "stop capture";
        }
    }

    /// <summary>
    /// Called by the decoder when a scan finishes; the decoded text is written as-is, and stripping
    /// and parsing wait until a claim or cancel is submitted.
    /// </summary>
    private void CameraCaptureFinished(string dataText)
    {
        this._BarcodeField.text = dataText;

        if (scanLineObj != null) scanLineObj.SetActive(false);

        // Capture stops after each result and the label returns to "start capture", so another
        // scan needs the button or a reopened window.
        if (e_qrController != null) e_qrController.StopWork();

        StartStopBtn.GetComponentInChildren<Text>().text = "start capture";
    }
    #endregion
}
