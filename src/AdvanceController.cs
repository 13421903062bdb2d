/*
 * Loads the upcoming draws from the server into a grid whose rows can be ticked, and publishes how
 * many rows are ticked. RefreshData starts a request coroutine. On success the rows go both to the
 * grid and to Static_RuntimeVariable.AdvanceDrawData, and the count is then recomputed. Every
 * selection change and every reset writes Static_RuntimeVariable.AdvanceSelectedCount before
 * raising SelectionChanged, so listeners always read the new count. A failure shows a popup and
 * leaves the earlier data in place.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Assets.scripts.Utility;
using Models;
using Newtonsoft.Json;
using Static;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

/// <summary>
/// Panel of the coming draws for advance betting: it lists them in its grid and keeps the count
/// of the ticked ones, by which the board's totals are multiplied.
/// </summary>
public class AdvanceController : MonoBehaviour
{
    [SerializeField]
    private AdvanceDrawDataAdapter drawGrid;

    /// <summary>
    /// Raised after the selection changed, so that the board refreshes its totals.
    /// </summary>
    [SerializeField]
    public UnityEvent SelectionChanged;

    [SerializeField]
    private popupScript _PopupMessageBox;

    public List<DrawTimeList_Response.DrawTimeList> SelectedAdvance
    {
        // A fresh list is built on each read. While no data is bound it is empty, so the count
        // comes out as 0 instead of failing.
        get { return drawGrid.Data == null ? new List<DrawTimeList_Response.DrawTimeList>() : drawGrid.Data.Where(x => x.IsSelected).ToList(); }
    }

    private void Awake()
    {
        drawGrid.SelectionChanged.AddListener(OnSelectionChanged);
    }

    public void RefreshData()
    {
        StartCoroutine(CollectDrawTimeList());
    }

    public void ResetAdvance()
    {
        if (drawGrid.Data != null)
        {
            drawGrid.ClearSelection();
        }
        Static_RuntimeVariable.AdvanceSelectedCount = 0;
        // Deactivating the object also stops any coroutine still running on this behaviour, such
        // as an unfinished CollectDrawTimeList.
        gameObject.SetActive(false);
        SelectionChanged.Invoke();
    }

    private void OnSelectionChanged()
    {
        Static_RuntimeVariable.AdvanceSelectedCount = SelectedAdvance.Count;
        SelectionChanged.Invoke();
    }

    IEnumerator CollectDrawTimeList()
    {
        var jsonData = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));

        using (UnityWebRequest www = UnityWebRequest.Get(Static_ServiceVariable.ServiceURL_DrawTimeList))
        {
            www.certificateHandler = new AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            // The serialised common request travels as the body of this GET request.
            www.uploadHandler = new UploadHandlerRaw(jsonData);
            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
            yield return www.SendWebRequest();

            // This is set for network failures and for HTTP error statuses. The message is cut to
            // 100 characters before it is shown.
            if (www.error != null)
            {
                _PopupMessageBox.ShowPopup(Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Danger);
                yield break;
            }

            var response = JsonConvert.DeserializeObject<DrawTimeList_Response>(www.downloadHandler.text);
            // A refusal keeps the previous grid rows and the stored draw data.
            if (!response.Status)
            {
                _PopupMessageBox.ShowPopup(response.Message, ErrorSeverity.Warning);
                yield break;
            }

            Static_RuntimeVariable.AdvanceDrawData = response.Datalist;
            drawGrid.BindDataToGrid(response.Datalist);
            // The count is recomputed from the newly bound rows, so a count left over from the
            // previous list is not kept.
            OnSelectionChanged();
        }
    }
}
