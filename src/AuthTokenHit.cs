/*
 * Polls a service on a timer to keep the session and balance in step with the server. Awake keeps
 * the first copy of this GameObject alive across scene loads and destroys any later copy. Start
 * schedules AuthTokenUpdate, which starts the AuthTokenUpdateApi coroutine. When an auth token is
 * set, the coroutine sends the JSON-serialized Common_Request. On a successful reply it sends the
 * user to the login scene if the account is inactive, and applies a changed balance to the running
 * GameController.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class AuthTokenHit : Assets.scripts.common.GenericSingletonClass<AuthTokenHit>
{
    /// <summary>
    /// Static, so every copy shares it; a copy whose Awake finds it already set is a duplicate.
    /// </summary>
    private static GameObject instance;

    private void Start()
    {
        // The method is invoked by its name string, so renaming AuthTokenUpdate silently stops
        // polling; the first call comes after 5 seconds, then every 45.
        this.InvokeRepeating("AuthTokenUpdate", 5f, 45);
    }

    private void Awake()
    {

        if (instance != null)
        {
            // A copy created by reloading the scene removes itself, leaving the persisted first
            // instance as the only poller.
            Destroy(gameObject);
        }
        else
        {
            instance = gameObject;
            DontDestroyOnLoad(transform.gameObject);
        }

    }

    private void AuthTokenUpdate()
    {
        this.StartCoroutine(this.AuthTokenUpdateApi());
    }

    private IEnumerator AuthTokenUpdateApi()
    {
        // With no token yet, nothing is sent and this tick ends; the next try comes 45 seconds
        // later.
        if (!string.IsNullOrEmpty(Static.Static_RuntimeVariable.Common_Request.AuthToken))
        {
            var bytes = new System.Text.UTF8Encoding().GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(Static.Static_RuntimeVariable.Common_Request));
            var serviceURL = Static.Static_ServiceVariable.ServiceURL_AuthTokenHit;

            using (UnityWebRequest www = UnityWebRequest.Get(serviceURL))
            {
                www.certificateHandler = new Assets.scripts.Utility.AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
                www.timeout = Static.Static_ServiceVariable.ServiceRequestTimeout;
                www.downloadHandler = new DownloadHandlerBuffer();
                www.uploadHandler = new UploadHandlerRaw(bytes);
                www.SetRequestHeader(Static.Static_ServiceVariable.ServiceRequestContentHeader, Static.Static_ServiceVariable.ServiceRequestContentType);
                
                yield return www.SendWebRequest();

                // Any request error skips all handling; nothing is retried until the next
                // scheduled tick.
                if (www.error == null)
                {
                    var response = Newtonsoft.Json.JsonConvert.DeserializeObject<Models.ResponseBase>(www.downloadHandler.text);
                    Debug.Log("Auth token hit : "+System.DateTime.Now.ToString());

                    if (response != null)
                    {
                        if (!response.Common_Active)
                            UnityEngine.SceneManagement.SceneManager.LoadScene(Static.Static_FixedVariable.SceneName_Login);

                        if (response.Common_Balance != Static.Static_RuntimeVariable.Retailer_Data.Balance)
                        {
                            var gameController = FindObjectOfType<Assets.scripts.Games.GameController>();
                            // The balance is only applied while a GameController exists and input
                            // is unlocked; otherwise the difference remains and is picked up again
                            // on a later poll.
                            if (gameController != null && !Static.Static_RuntimeVariable.LockUserInput)
                            {
                                Static.Static_RuntimeVariable.Retailer_Data.Balance = response.Common_Balance;
                                // Redraws the balance display after Retailer_Data.Balance was
                                // updated just above.
                                gameController._HealthBar.RefreshBalance(0);
                                gameController._PopupMessageBox.ShowPopup(Static.Static_FixedVariable.Message_BalanceUpdated, Assets.scripts.Utility.ErrorSeverity.Success);
                            }
                        }
                    }
                }
            }
        }
    }
}
