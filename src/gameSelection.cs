/*
 * Runs the game lobby. On start it asks the server which games the logged-in retailer may play,
 * shows only those buttons and rebuilds a favorites grid from locally saved IDs. If the currently
 * selected game is not allowed, it jumps straight to the first allowed one. Clicks and keyboard
 * Enter both go through onGameLinkClick, which records the chosen game in Static_RuntimeVariable
 * before loading its scene. Logout posts to the server and clears retailer data before returning
 * to login.
 */
using Assets.scripts.common;
using Newtonsoft.Json;
using Static;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ZXing.Common;
using Assets.scripts.Utility;

public class gameSelection : MonoBehaviour
{
    /// <summary>
    /// Every game button placed in the scene; each is matched to server data by its GameID, and its
    /// active state decides whether it can be played or reached by keyboard.
    /// </summary>
    [SerializeField]
    private List<GameSelectionBtn> GameBtnList;
    [SerializeField]
    private Text RetailerText;
    [SerializeField]
    private Text RetailerBalance;
    [SerializeField]
    private ScrollRect scrollRect;
    [SerializeField]
    public ErrorMessageBox _ErrorDialog;
    [SerializeField]
    private GridLayoutGroup btnFabGrid;
    [SerializeField]
    private GameObject KeyboardPanel;
    /// <summary>
    /// Fraction of the normalized scroll range moved per ScrollLeft or ScrollRight call, so ten
    /// calls cross the whole width.
    /// </summary>
    private float ScrollIncrementRate = 0.1f;
    /// <summary>
    /// StartCoroutine runs the request only up to its first yield at SendWebRequest, so the buttons
    /// hidden below stay hidden until the response activates the allowed ones.
    /// </summary>
    void Start()
    {
        StartCoroutine(GetGameListByRetailerID());

        GameBtnList.ForEach(x =>
        {
            x.gameObject.SetActive(false);
        });

        // Input is unlocked and the chip reset on every lobby entry, whatever state the last game
        // scene left behind.
        Static_RuntimeVariable.LockUserInput = false;
        Static_RuntimeVariable.SelectedChip = Static_RuntimeVariable.DefaultChip;
    }

    void FocusLastSelectedItem()
    {
        if (GameBtnList.Count < 1) { return; }
        GameBtnList[Static_RuntimeVariable.LobbyPageSelectedGameIndex]?.SetFocus(true);
    }

    private void Awake()
    {
        // Awake runs before Start, so a missing retailer shows the Reload warning while the game
        // list request is still sent afterwards.
        if (Static_RuntimeVariable.Retailer_Data == null)
        {
            _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_FixedVariable.Error_Code_NetworkIssue, ErrorSeverity.Warning, buttonText: "Reload", 
                errorCategory: ErrorCategory.Ethernet
                );
        }
    }

    public void onGameLinkClick(GameSelectionBtn button)
    {
        if (Static_RuntimeVariable.LockUserInput) { return; }
        // Cleared even when the button's ID matches none of the cases below.
        Static_RuntimeVariable.RepeatCardData.Clear();
        // SelectedGameType and Common_Request.GameTypeID are both set before LoadScene, so they
        // are in place when the new scene starts; an unknown GameID loads nothing.
        switch (button.GameID)
        {
            case (int)GameType.Spin_to_Win:
                Static_RuntimeVariable.SelectedGameType = GameType.Spin_to_Win;
                Static_RuntimeVariable.Common_Request.GameTypeID = (int)GameType.Spin_to_Win;
                SceneManager.LoadScene(Static_FixedVariable.SceneName_GM_9);
                break;
            case (int)GameType.Andar_Bahar:
                Static_RuntimeVariable.SelectedGameType = GameType.Andar_Bahar;
                Static_RuntimeVariable.Common_Request.GameTypeID = (int)GameType.Andar_Bahar;
                SceneManager.LoadScene(Static_FixedVariable.SceneName_GM_DC);
                break;
            case (int)GameType.G220:
                Static_RuntimeVariable.SelectedGameType = GameType.G220;
                Static_RuntimeVariable.Common_Request.GameTypeID = (int)GameType.G220;
                SceneManager.LoadScene(Static_FixedVariable.SceneName_GM_220);
                break;
            case (int)GameType.G100D:
                Static_RuntimeVariable.SelectedGameType = GameType.G100D;
                Static_RuntimeVariable.Common_Request.GameTypeID = (int)GameType.G100D;
                SceneManager.LoadScene(Static_FixedVariable.SceneName_GM_100D);
                break;

            default:
                break;
        }

        // Non-async LoadScene takes effect only after the current frame, so this still runs before
        // the game scene starts; it also runs for an unknown GameID.
        Static_RuntimeVariable.SelectedChip = 10;
    }

    public void BackToLoginScene()
    {
        if (Static_RuntimeVariable.LockUserInput) { return; }
        // Logout is asynchronous; the scene changes only once the server answers without a
        // transport error.
        StartCoroutine(RetailerLogOut());
    }

    public void SettingsClick()
    {
        SceneManager.LoadScene(Static_FixedVariable.SceneName_Settings);
    }

    public void ScrollLeft()
    {
        // Clamp01 keeps the position within 0..1, e.g. 0.05 minus 0.1 stops at 0 instead of going
        // negative.
        scrollRect.horizontalNormalizedPosition = Mathf.Clamp01(scrollRect.horizontalNormalizedPosition - ScrollIncrementRate);
    }
    public void ScrollChangeEvent()
    {

    }
    public void ScrollRight()
    {
        scrollRect.horizontalNormalizedPosition = Mathf.Clamp01(scrollRect.horizontalNormalizedPosition + ScrollIncrementRate);
    }

    public void RefreshFavList()
    {
        // Trimming commas turns a saved value like ",3,5," into "3,5", which splits into [3, 5];
        // any non-numeric part makes int.Parse throw.
        var fav = ZPlayerPrefs.GetString(Static_FixedVariable.key_FavList).Trim(',');
        List<int> Favlist = new List<int>();
        if (!string.IsNullOrEmpty(fav))
        {
            Favlist = fav.Split(',').Select(int.Parse).ToList();
        }

        if (Favlist.Count >= 0)
        {
            //Clear
            btnFabGrid.GetComponentsInChildren<GameSelectionBtn>().ToList().ForEach(x =>
            {
                // Every existing copy in the favorites grid is removed first so repeated calls
                // don't stack duplicates; Destroy itself is deferred to the end of the frame.
                Destroy(x.gameObject);
            });

            //Add
            foreach (var item in Favlist)
            {
                // Only a button that is active in the lobby is copied, so this must run after the
                // server response sets activity; an ID saved twice is copied twice, in saved
                // order.
                var fabBtn = GameBtnList.Where(x => x.GameID == item && x.gameObject.activeInHierarchy).FirstOrDefault();
                if (fabBtn != null)
                {
                    var favCopy = Instantiate(fabBtn.gameObject);
                    favCopy.transform.SetParent(btnFabGrid.transform, false);
                }
            }
        }
    }

    IEnumerator GetGameListByRetailerID()
    {
        var encoding = new UTF8Encoding();
        // The request object is serialized to JSON and attached as the raw body of a GET request
        // through the upload handler, not as query parameters.
        byte[] byteEncodeServiceRequest = encoding.GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
        var serviceURL = Static_ServiceVariable.ServiceURL_RetailerGameList;

        using (var www = UnityEngine.Networking.UnityWebRequest.Get(serviceURL))
        {
            www.certificateHandler = new AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.downloadHandler = new UnityEngine.Networking.DownloadHandlerBuffer();
            www.uploadHandler = new UnityEngine.Networking.UploadHandlerRaw(byteEncodeServiceRequest);
            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
            yield return www.SendWebRequest();

            // Only transport failures reach the else branch; a reply with Status false is handled
            // here.
            if (www.error == null)
            {
                var ReturnData = JsonConvert.DeserializeObject<Models.RetailerGameList_Response>(www.downloadHandler.text);
                if (ReturnData.Status)
                {
                    foreach (var item in GameBtnList)
                    {
                        var game = ReturnData.datalist.Where(x => x.GameID == item.GameID).FirstOrDefault();
                        if (game != null)
                        {
                            // A button whose game is missing from the list keeps its state, which
                            // after Start is hidden.
                            item.gameObject.SetActive(game.ActiveInGame);
                        }
                    }
                    RefreshFavList();
                }
                else
                {
                    GameBtnList.ForEach(x =>
                    {
                        x.gameObject.SetActive(false);
                    });
                }

                // An empty game list logs the retailer out instead of showing an empty lobby.
                if (ReturnData.datalist.Count < 1)
                {
                    BackToLoginScene();
                    yield break;
                }

                // If the remembered game is not active for this retailer, the lobby is skipped:
                // with SelectedGameType G220 and only Andar_Bahar active, both the request ID and
                // SelectedGameType switch to Andar_Bahar and its scene loads.
                if (!ReturnData.datalist.Exists(x => x.GameID == (int)Static_RuntimeVariable.SelectedGameType && x.ActiveInGame))
                {
                    //Active Game not found
                    var firstGame = ReturnData.datalist.Where(x => x.ActiveInGame).FirstOrDefault();
                    if (firstGame == null)
                    {
                        //No game for user
                        BackToLoginScene();
                        yield return null;
                    }
                    else
                    {
                        //First Game for user
                        Static_RuntimeVariable.Common_Request.GameTypeID = firstGame.GameID;
                        Static_RuntimeVariable.SelectedGameType = Static_FixedVariable.GameTypeByGameTypeID(firstGame.GameID);
                        SceneManager.LoadScene(Static_FixedVariable.SceneNameByGameTypeID(firstGame.GameID));
                    }
                }
            }
            else
            {
                Debug.Log("Unable to load game. Reason" + www.error);
                // OnSystemError_Handler reloads this scene for ErrorCategory.Danger, which repeats
                // this request through Start.
                _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Reload", ErrorCategory.Danger);
            }
        }
    }

    IEnumerator RetailerLogOut()
    {
        var encoding = new UTF8Encoding();
        byte[] byteEncodeServiceRequest = encoding.GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
        var serviceURL = Static_ServiceVariable.ServiceURL_RetailerLogout;

        using (var www = UnityEngine.Networking.UnityWebRequest.Get(serviceURL))
        {
            www.certificateHandler = new AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.downloadHandler = new UnityEngine.Networking.DownloadHandlerBuffer();
            www.uploadHandler = new UnityEngine.Networking.UploadHandlerRaw(byteEncodeServiceRequest);
            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
            yield return www.SendWebRequest();

            if (www.error == null)
            {
                var ReturnData = JsonConvert.DeserializeObject<Models.ResponseBase>(www.downloadHandler.text);
                // Any reply without a transport error clears the retailer data and auth token
                // before returning to login.
                Static_RuntimeVariable.Retailer_Data_clear();
                Static_RuntimeVariable.Common_Request.AuthToken = string.Empty;
                SceneManager.LoadScene(Static_FixedVariable.SceneName_Login);
            }
            else
            {
                Debug.Log("Unable to load login. Reason" + www.error);
            }
        }
    }

    public void OnSystemError_Handler(ErrorCategory errorCategory)
    {
        // RetailerAuth sends the user to login, Danger reloads the current scene so Start runs
        // again, and any other category only closes the dialog.
        switch (errorCategory)
        {
            case ErrorCategory.RetailerAuth:
                SceneManager.LoadScene(Static_FixedVariable.SceneName_Login);
                break;
            case ErrorCategory.Danger:
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                break;

            default:
                break;
        }

        _ErrorDialog.CloseError();
    }

    #region Keyboard Function

    void Update()
    {
        if (Input.anyKeyDown)
        {
            KeyboardFunction();
        }
    }

    void KeyboardFunction()
    {
        if (Static_RuntimeVariable.LockUserInput) { return; }

        // The close key first dismisses an open keyboard panel and logs out only when none is
        // open, so one press never does both.
        if (Input.GetKeyDown(Static_Keyboard.Key_Close))
        {
            if (KeyboardPanel.gameObject.activeInHierarchy)
            {
                KeyboardPanel.gameObject.SetActive(false);
                return;
            }
            BackToLoginScene();
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            KeyboardSelectionChange(true);
        }

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            KeyboardSelectionChange(false);
        }

        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            // Enter plays the focused button only while it is still active in the lobby.
            var play = GameBtnList.Where(x => x.IsFocused && x.gameObject.activeInHierarchy).FirstOrDefault();
            if (play != null)
            {
                onGameLinkClick(play);
            }
        }
    }

    void KeyboardSelectionChange(bool Left)
    {
        // Navigation works on active buttons only, so LobbyPageSelectedGameIndex here counts
        // positions among active buttons, not in GameBtnList.
        var lstActive = GameBtnList.Where(x => x.gameObject.activeInHierarchy).ToList();
        if (lstActive.Count < 1) { return; }

        var focusedGame = lstActive.Where(x => x.IsFocused).FirstOrDefault();
        // A focused button's position overrides the stored index; without one, the stored index is
        // the starting point.
        if (focusedGame != null)
        {
            Static_RuntimeVariable.LobbyPageSelectedGameIndex = lstActive.IndexOf(focusedGame);
            focusedGame.SetFocus(false);
        }

        if (Left)
        {
            // Clamping stops at the ends instead of wrapping: at index 0, Left stays at 0.
            Static_RuntimeVariable.LobbyPageSelectedGameIndex = Mathf.Clamp(Static_RuntimeVariable.LobbyPageSelectedGameIndex - 1, 0, lstActive.Count - 1);
            lstActive[Static_RuntimeVariable.LobbyPageSelectedGameIndex]?.SetFocus(true);
            if (scrollRect != null)
            {
                // Scroll position is the index divided by the last index: with 5 active buttons,
                // index 2 gives 1/4*2 = 0.5; a single button gives 0, which avoids dividing by
                // zero.
                scrollRect.horizontalNormalizedPosition = lstActive.Count > 1 ? Mathf.Clamp01((1f / (lstActive.Count - 1f) * Static_RuntimeVariable.LobbyPageSelectedGameIndex)) : 0f;
            }
        }
        else
        {
            // Right clamps at the last active index: with 4 active buttons, index 3 stays at 3.
            Static_RuntimeVariable.LobbyPageSelectedGameIndex = Mathf.Clamp(Static_RuntimeVariable.LobbyPageSelectedGameIndex + 1, 0, lstActive.Count - 1);
            lstActive[Static_RuntimeVariable.LobbyPageSelectedGameIndex]?.SetFocus(true);
            if (scrollRect != null)
            {
                scrollRect.horizontalNormalizedPosition = lstActive.Count > 1 ? Mathf.Clamp01((1f / (lstActive.Count - 1f) * Static_RuntimeVariable.LobbyPageSelectedGameIndex)) : 0f;
            }
        }
    }
    #endregion
}
