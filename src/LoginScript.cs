/*
 * Drives the login screen. On start it fills the email and password boxes from values stored in
 * ZPlayerPrefs and launches two concurrent requests: one fetches the server's version ID and the
 * other loads common key-value settings into Static_RuntimeVariable. Input stays locked until the
 * version request succeeds; after that, Tab, Enter or the login button can submit. A login posts
 * the credentials with a device ID and a platform number, rebuilds the shared Common_Request with
 * the returned auth token, and reports the client version before switching to the G100D scene.
 * Network failures open the error box, and OnSystemError_Handler maps its categories to quitting
 * or to the updater scene.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Models;
using Static;
using Assets.scripts.Utility;

public class LoginScript : MonoBehaviour {

    [SerializeField]
    public InputField TextEmail;
    [SerializeField]
    public InputField TextPassword;
    [SerializeField]
    public ErrorMessageBox ErrorMsgBox;
    [SerializeField]
    public popupScript PopupDialog;
    [SerializeField]
    public Text lblVersionInfo;

    private void Start()
    {
        // Input stays locked from here until ClientVersionIDCheck gets a successful reply; if that
        // request fails the lock is never released, so only the close key keeps working.
        Static_RuntimeVariable.LockUserInput = true;
        // This must run before any ZPlayerPrefs read or write, and GetDeviceID and SaveCredential
        // rely on it having happened in Start.
        ZPlayerPrefs.Initialize(Static_SettingsVariable.ZPlayerPrefsPass, Static_SettingsVariable.ZPlayerPrefsSalt);
        if (ZPlayerPrefs.HasKey(Static_FixedVariable.Key_UserName))
        {
            TextEmail.text = ZPlayerPrefs.GetString(Static_FixedVariable.Key_UserName);
        }
        if (ZPlayerPrefs.HasKey(Static_FixedVariable.Key_Password))
        {
            TextPassword.text = ZPlayerPrefs.GetString(Static_FixedVariable.Key_Password);
        }

        // Both coroutines run side by side, and each replaces Common_Request with one holding only
        // the access code before its first yield, so login later finds the same access code
        // whichever ran last.
        StartCoroutine(ClientVersionIDCheck());
        StartCoroutine(CommonSettingsLoad());
    }
    
    IEnumerator ClientVersionIDCheck()
    {
        Static_RuntimeVariable.Common_Request = new Common_Request()
        {
            AccessCode = Static_ServiceVariable.AccessCode
        };

        UTF8Encoding encoding = new UTF8Encoding();
        // The JSON body rides on a GET through a raw upload handler, while the running version ID
        // goes into the URL through the format placeholder.
        byte[] bytes = encoding.GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
        string URL = string.Format(Static_ServiceVariable.ServiceURL_UpdateCheck, Static_FixedVariable.AppVersionID);

        using (UnityWebRequest www = UnityWebRequest.Get(URL))
        {
            www.certificateHandler = new AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.uploadHandler = new UploadHandlerRaw(bytes);
            www.downloadHandler = new DownloadHandlerBuffer();
            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);

            yield return www.SendWebRequest();

            if (www.error == null)
            {
                ResponseBase responseBase = JsonConvert.DeserializeObject<ResponseBase>(www.downloadHandler.text);
                Static_FixedVariable.AppVersionIDServer = responseBase.ID;
                // Status is kept as the force-required flag and is passed inverted as the last
                // ShowError argument below.
                Static_FixedVariable.AppVersionForceRequired = responseBase.Status;
                Static_RuntimeVariable.LockUserInput = false;
                lblVersionInfo.text = "Server Version: " + Static_FixedVariable.AppVersionIDServer.ToString() + Environment.NewLine + "Running Version: " + Static_FixedVariable.AppVersionID.ToString();
                // For example, running 5 against server 7 shows the new-version message with " :
                // 7" appended and category Update; an equal or newer client shows nothing.
                if (Static_FixedVariable.AppVersionID < responseBase.ID)
                {
                    ErrorMsgBox.ShowError(Static_FixedVariable.Message_NewVersion,
                        Static_FixedVariable.Message_NewVersion + " : " + responseBase.ID.ToString(),
                        ErrorSeverity.Success, 
                        "Update", 
                        ErrorCategory.Update, 
                        !responseBase.Status);
                }
            }
            else
            {
                // This path leaves LockUserInput true, so the form stays unusable, and the
                // Ethernet category leads to quitting.
                ErrorMsgBox.ShowError(Static_FixedVariable.Error_Code_NetworkIssue,
                    Static_Function.TruncateLongString(www.error, 100),
                    ErrorSeverity.Danger,
                    "Quit",
                    ErrorCategory.Ethernet);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.anyKeyDown)
        {
            KeyboardFunction();
        }
    }

    void KeyboardFunction()
    {
        // The close key is checked before the lock so the app can still be quit while waiting on
        // the version check.
        if (Input.GetKeyDown(Static_Keyboard.Key_Close))
        {
            ExitApplication();
        }

        if (Static_RuntimeVariable.LockUserInput)
        {
            return;
        }

        // Tab moves focus from email to password; from anywhere else, including password, it
        // returns to email.
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            if (TextEmail.isFocused)
            {
                TextPassword.Select();
            }
            else
            {
                TextEmail.Select();
            }
        }
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            LoginValidate();
        }
    }

    public void LoginValidate()
    {
        if (Static_RuntimeVariable.LockUserInput)
        {
            PopupDialog.ShowPopup(Static_FixedVariable.Message_PleaseWait, ErrorSeverity.Warning);
            return;
        }

        string email = TextEmail.text;
        string password = TextPassword.text;
        // Both fields must be non-empty; whitespace alone passes this check.
        if (email == "" || password == "")
        {
            PopupDialog.ShowPopup(Static_FixedVariable.Error_Code_RequiredInput, ErrorSeverity.Warning);
            return;
        }
        StartCoroutine(CallLoginApi(email, password));
    }

    public string GetDeviceID()
    {
        string deviceID = string.Empty;
        // On the Windows player and editor, a GUID is generated once, stored under Key_SystemID
        // and reused on later runs (it is also regenerated if the stored value is empty); other
        // platforms use Unity's deviceUniqueIdentifier.
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (ZPlayerPrefs.HasKey(Static_FixedVariable.Key_SystemID))
            {
                deviceID = ZPlayerPrefs.GetString(Static_FixedVariable.Key_SystemID);
            }

            if (string.IsNullOrEmpty(deviceID))
            {
                deviceID = Guid.NewGuid().ToString();
                ZPlayerPrefs.SetString(Static_FixedVariable.Key_SystemID, deviceID);
            }
        }
        else
        {
            deviceID = SystemInfo.deviceUniqueIdentifier;
        }

        return deviceID;
    }

    IEnumerator CallLoginApi(string paraEmail, string paraPassword)
    {
        int platformID = 1;
        
        string deviceID = GetDeviceID();
        // Maps the platform to the PlatformID sent: Windows player 2, Android 3, iPhone 4,
        // anything else 5. The Windows editor therefore sends 5 even though it gets a stored GUID
        // as its device ID.
        switch (Application.platform)
        {
            case RuntimePlatform.WindowsPlayer:
                platformID = 2;
                break;
            case RuntimePlatform.IPhonePlayer:
                platformID = 4;
                break;
            case RuntimePlatform.Android:
                platformID = 3;
                break;
            default:
                platformID = 5;
                break;
        }

        string URL = Static_ServiceVariable.ServiceURL_RetailerLogin;

        // The same device ID fills both DeviceID and SystemID, and AccessCode comes from the
        // Common_Request set up in Start.
        RetailerLogin_Request request = new RetailerLogin_Request()
        {
            AccessCode = Static_RuntimeVariable.Common_Request.AccessCode,
            AuthToken = "",
            City = "",
            Code = paraEmail,
            Country = "",
            DeviceID = deviceID,
            IPAddr = "",
            ISP = "",
            Password = paraPassword,
            PlatformID = Convert.ToByte(platformID),
            Region = "",
            SystemID = deviceID
        };

        UTF8Encoding encoding = new UTF8Encoding();
        byte[] bytes = encoding.GetBytes(JsonConvert.SerializeObject(request));
        // The form string given to Post is not what is sent, because the upload handler set below
        // replaces it with the UTF-8 JSON bytes.
        using (UnityWebRequest www = UnityWebRequest.Post(URL, "POST"))
        {
            www.certificateHandler = new AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.uploadHandler = new UploadHandlerRaw(bytes);
            www.downloadHandler = new DownloadHandlerBuffer();
            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);

            yield return www.SendWebRequest();

            if (www.error == null)
            {
                RetailerLogin_Response responce = JsonConvert.DeserializeObject<RetailerLogin_Response>(www.downloadHandler.text);
                if (responce.Status)
                {
                    // The response is kept globally, and Common_Request is rebuilt with token,
                    // retailer ID and ShowAllDraw so later requests carry them; the scene change
                    // waits for UpdateVersionID.
                    Static_RuntimeVariable.Retailer_Data = responce;
                    Static_RuntimeVariable.Common_Request = new Common_Request()
                    {
                        AccessCode = Static_ServiceVariable.AccessCode,
                        AuthToken = responce.AuthToken,
                        RetailerID = responce.ID,
                        ShowAllDraw = responce.ShowAllDraw
                    };

                    StartCoroutine(UpdateVersionID());
                }
                else
                {
                    Static_RuntimeVariable.Retailer_Data_clear();
                    PopupDialog.ShowPopup(responce.Message, ErrorSeverity.Warning);
                }
            }
            else
            {
                ErrorMsgBox.ShowError(Static_FixedVariable.Error_Code_NetworkIssue,
                                    Static_Function.TruncateLongString(www.error, 100),
                                    ErrorSeverity.Danger,
                                    "Reload",
                                    ErrorCategory.Ethernet);
            }
        }
    }

    IEnumerator UpdateVersionID()
    {
        UTF8Encoding encoding = new UTF8Encoding();
        // This serializes the Common_Request just rebuilt by CallLoginApi, so this call carries
        // the new auth token.
        byte[] bytes = encoding.GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
        string paraVersionID = Static_FixedVariable.AppVersionID.ToString();
        string URL = string.Format(Static_ServiceVariable.ServiceURL_RetailerVersionIDUpdate, paraVersionID);

        using (UnityWebRequest www = UnityWebRequest.Get(URL))
        {
            www.certificateHandler = new AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(bytes);
            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);

            yield return www.SendWebRequest();

            if (www.error == null)
            {
                ResponseBase responce = JsonConvert.DeserializeObject<ResponseBase>(www.downloadHandler.text);
                if (responce.Status)
                {
                    // Only a successful version report moves on to the game; a refusal clears
                    // retailer data just as a rejected login does.
                    LoadNextScene();
                }
                else
                {
                    Static_RuntimeVariable.Retailer_Data_clear();
                    PopupDialog.ShowPopup(responce.Message, ErrorSeverity.Warning);
                }
            }
            else
            {
                ErrorMsgBox.ShowError(Static_FixedVariable.Error_Code_NetworkIssue,
                                    Static_Function.TruncateLongString(www.error, 100),
                                    ErrorSeverity.Danger,
                                    "Reload",
                                    ErrorCategory.Ethernet);
            }
        }
    }

    public void SaveCredential()
    {
        string email = TextEmail.text;
        string password = TextPassword.text;
        if (email == "" || password == "")
        {
            PopupDialog.ShowPopup(Static_FixedVariable.Error_Code_RequiredInput, ErrorSeverity.Warning);
            return;
        }

        // Credentials are stored as typed and are read back into the fields by Start on the next
        // launch.
        ZPlayerPrefs.SetString(Static_FixedVariable.Key_UserName, email);
        ZPlayerPrefs.SetString(Static_FixedVariable.Key_Password, password);

        PopupDialog.ShowPopup(Static_FixedVariable.Message_Saved, ErrorSeverity.Success);
    }

    public void ExitApplication()
    {
        Application.Quit();
    }

    public void UpdateApplication()
    {
        SceneManager.LoadScene(Static_FixedVariable.SceneName_Updater);
    }

    public void LoadNextScene()
    {
        // The game choice and GameTypeID are set before loading so the next scene finds them;
        // LoadScene completes on a later frame, so CloseError still runs.
        Static_RuntimeVariable.SelectedGameType = GameType.G100D;
        Static_RuntimeVariable.Common_Request.GameTypeID = (int)GameType.G100D;
        SceneManager.LoadScene(Static_FixedVariable.SceneName_GM_100D);
        ErrorMsgBox.CloseError();
    }

    public void OnSystemError_Handler(ErrorCategory errorCategory)
    {
        // Ethernet, the category of every network error raised here, quits along with Server,
        // Danger and Bug; Update, used for the new-version message, opens the updater scene;
        // anything else only closes the box.
        switch (errorCategory)
        {
            //exit the app
            case ErrorCategory.Ethernet:
            case ErrorCategory.Server:
            case ErrorCategory.Danger:
            case ErrorCategory.Bug:
                ExitApplication();
                ErrorMsgBox.CloseError();
                break;
            case ErrorCategory.Update:
                ErrorMsgBox.CloseError();
                UpdateApplication();
                break;
            default:
                ErrorMsgBox.CloseError();
                break;
        }
    }

    public void CloseErrorDialog()
    {
        ErrorMsgBox.CloseError();
    }

    IEnumerator CommonSettingsLoad()
    {
        //call get method
        Static_RuntimeVariable.Common_Request = new Common_Request()
        {
            AccessCode = Static_ServiceVariable.AccessCode
        };

        UTF8Encoding encoding = new UTF8Encoding();
        byte[] bytes = encoding.GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
        string URL = Static_ServiceVariable.ServiceURL_SettKeyValList;

        using (UnityWebRequest www = UnityWebRequest.Get(URL))
        {
            www.certificateHandler = new AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.uploadHandler = new UploadHandlerRaw(bytes);
            www.downloadHandler = new DownloadHandlerBuffer();
            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);

            yield return www.SendWebRequest();

            if (www.error == null)
            {
                // Only the datalist part of the response is kept.
                Static_RuntimeVariable.CommonSettings = JsonConvert.DeserializeObject<Sett_CommonKeyVal_Response>(www.downloadHandler.text).datalist;
            }
            else
            {
                ErrorMsgBox.ShowError(Static_FixedVariable.Error_Code_NetworkIssue,
                                    Static_Function.TruncateLongString(www.error, 100),
                                    ErrorSeverity.Danger,
                                    "Quit",
                                    ErrorCategory.Ethernet);
            }
        }
    }
}
