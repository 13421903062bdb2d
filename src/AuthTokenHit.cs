using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;

public class AuthTokenHit : Assets.scripts.common.GenericSingletonClass<AuthTokenHit>
{
    private static GameObject instance;

    private void Start()
    {
        this.InvokeRepeating("AuthTokenUpdate", 5f, 45);
    }

    private void Awake()
    {

        if (instance != null)
        {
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
        if (!string.IsNullOrEmpty(Static.Static_RuntimeVariable.Common_Request.AuthToken))
        {
            var display_userid = Static.Static_RuntimeVariable.Common_Request.RetailerID;
            var uploadHandler = new System.Text.UTF8Encoding().GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(Static.Static_RuntimeVariable.Common_Request));
            var serviceURL = Static.Static_ServiceVariable.ServiceURL_AuthTokenHit;

            using (UnityWebRequest www = UnityWebRequest.Get(serviceURL))
            {
                www.certificateHandler = new Assets.scripts.Utility.AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
                www.timeout = Static.Static_ServiceVariable.ServiceRequestTimeout;
                www.downloadHandler = new DownloadHandlerBuffer();
                www.uploadHandler = new UploadHandlerRaw(uploadHandler);
                www.SetRequestHeader(Static.Static_ServiceVariable.ServiceRequestContentHeader, Static.Static_ServiceVariable.ServiceRequestContentType);
                
                yield return www.SendWebRequest();

                if (www.error == null)
                {
                    var resultHandler = Newtonsoft.Json.JsonConvert.DeserializeObject<Models.ResponseBase>(www.downloadHandler.text);
                    Debug.Log("Auth token hit : "+System.DateTime.Now.ToString());

                    if (resultHandler != null)
                    {
                        if (!resultHandler.Common_Active)
                            UnityEngine.SceneManagement.SceneManager.LoadScene(Static.Static_FixedVariable.SceneName_Login);

                        if (resultHandler.Common_Balance != Static.Static_RuntimeVariable.Retailer_Data.Balance)
                        {
                            var GameController = FindObjectOfType<Assets.scripts.Games.GameController>();
                            if (GameController != null && !Static.Static_RuntimeVariable.LockUserInput)
                            {
                                Static.Static_RuntimeVariable.Retailer_Data.Balance = resultHandler.Common_Balance;
                                var cardSum = GameController._CardList.Sum(x => x.Quantity);

                                GameController._HealthBar.RefreshBalance(0);
                                GameController._PopupMessageBox.ShowPopup(Static.Static_FixedVariable.Message_BalanceUpdated, Assets.scripts.Utility.ErrorSeverity.Success);
                            }
                        }
                    }
                }
            }
        }
    }
}
