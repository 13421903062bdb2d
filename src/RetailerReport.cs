/*
 * Shows a retailer's sales report for a chosen period and can print its totals. ShowReport turns a
 * period code into a from/to pair kept in _fromDate and _toDate, copies it into the two date
 * pickers, activates the window and starts CollectReportData. CollectReportData fetches the rows,
 * binds them to the grid and fills the total and date-range labels. PrintReport later reads the
 * rows back from the grid along with the stored dates, so it prints whatever the last fetch
 * showed. Start looks up a PrintHandler in the scene once and connects it. Network failures send
 * the user to login, and server failures reload the scene.
 */
using Assets.scripts.Print;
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
using UnityEngine.UI;

public class RetailerReport : MonoBehaviour
{
    /// <summary>
    /// ShowReport receives these numeric values as its int argument, so renumbering them changes
    /// which period each caller gets.
    /// </summary>
    public enum ReportDate
    {
       
        Today = 0,
        Yesterday = 1,
        ThisWeek = 2,
        LastWeek = 3,
        ThisMonth = 4,
        LastMonth = 5,
        DateRange = 6
    }

    [SerializeField] public ReportGridAdapter grid;
    [SerializeField]
    public ErrorMessageBox _ErrorDialog;

    [SerializeField]
    public Text TextTotalSale;
    [SerializeField]
    public Text TextTotalClaim;
    [SerializeField]
    public Text TextTotalCommi;

    [SerializeField]
    public Text TextTotalBonus;
    [SerializeField]
    public Text TextTotalNTP;
    [SerializeField]
    public Text TextDateRange;

    /// <summary>
    /// Holds the range of the last ShowReport call; PrintReport prints these values, not the
    /// pickers' current values.
    /// </summary>
    DateTime _fromDate;
    DateTime _toDate;
    [SerializeField]
    public DateSelector DateFrom;
    [SerializeField]
    public DateSelector DateTo;
    PrintHandler printController;
    [SerializeField]
    private popupScript _PopupMessageBox;
    private void Start()
    {
        // FindObjectOfType returns an active PrintHandler or null. The popup box is handed to the
        // handler before ConnectPrinter is called.
        printController = FindObjectOfType<PrintHandler>();
        if (printController != null)
        {
            printController.popupMsg = _PopupMessageBox;
            printController.ConnectPrinter();
        }
    }
    public void ShowReport(int reportDate)
    {
        var todayDate = System.DateTime.Now;
        // Most cases keep the time of day from DateTime.Now, while the month boundaries built with
        // new DateTime start at midnight. Only the date part reaches the URL.
        switch ((ReportDate)reportDate)
        {
            case ReportDate.Today:
                _fromDate = todayDate;
                _toDate = todayDate;
                break;

            case ReportDate.Yesterday:
                _fromDate = todayDate.AddDays(-1);
                _toDate = todayDate.AddDays(-1);
                break;

            case ReportDate.ThisWeek:
                // Weeks run Monday to Sunday. DayOfWeek counts Sunday as 0, so Sunday needs 6 days
                // back and every other day needs DayOfWeek minus 1. For example, Wednesday (3)
                // gives 2, which lands on Monday.
                int thisWeekDiff;
                if (todayDate.DayOfWeek == DayOfWeek.Sunday)
                {
                    thisWeekDiff = 6; 
                }
                else
                {
                    thisWeekDiff = (int)todayDate.DayOfWeek - 1;
                }
                DateTime startOfCurrentWeek = todayDate.AddDays(-thisWeekDiff);
                _fromDate = startOfCurrentWeek;
                _toDate = todayDate;
                break;
            case ReportDate.LastWeek:
                // Uses the same Monday calculation as ThisWeek, and last week is the seven days
                // before that Monday. For example, from a Wednesday, Monday is 2 days back, so
                // last week runs from 9 days back to 3 days back.
                int weekDiff = todayDate.DayOfWeek == DayOfWeek.Sunday ? 6 : (int)todayDate.DayOfWeek - 1;
                DateTime startOfWeek = todayDate.AddDays(-weekDiff);
                DateTime startOfLastWeek = startOfWeek.AddDays(-7);
                DateTime endOfLastWeek = startOfWeek.AddDays(-1);
                _fromDate = startOfLastWeek;
                _toDate = endOfLastWeek;
                break;

            case ReportDate.ThisMonth:
                var firstDayOfMonth = new DateTime(todayDate.Year, todayDate.Month, 1);
                _fromDate = firstDayOfMonth;
                _toDate = todayDate;
                break;

            case ReportDate.LastMonth:
                // AddMonths(-1) on the first of the month already lands on day 1, so
                // previousMonthDate equals previousMonthFirstDay. January rolls back to December
                // of the previous year. The last day is that month's first day plus one month
                // minus one day, which follows month lengths and leap years: in March the range is
                // 1 February to 28 or 29 February.
                var currentMonthFirstDay = new DateTime(todayDate.Year, todayDate.Month, 1);

                var previousMonthDate = currentMonthFirstDay.AddMonths(-1);

                var previousMonthFirstDay = new DateTime(previousMonthDate.Year, previousMonthDate.Month, 1);

                var previousMonthLastDay = previousMonthFirstDay.AddMonths(1).AddDays(-1);

                _fromDate = previousMonthDate;
                _toDate = previousMonthLastDay;

                break;

            case ReportDate.DateRange:
                // The pickers are read here and written back unchanged below. For every other
                // case, that write-back shows the computed range in the pickers.
                _fromDate = DateFrom.SelectedDate;
                _toDate = DateTo.SelectedDate;
                break;
        }

        // Activation comes before StartCoroutine because a coroutine cannot start on an inactive
        // GameObject.
        gameObject.SetActive(true);
        DateFrom.SelectedDate = _fromDate;
        DateTo.SelectedDate = _toDate;
        StartCoroutine(CollectReportData(_fromDate, _toDate));
    }

    private IEnumerator CollectReportData(DateTime fromDate, DateTime toDate)
    {
        var bytes = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));

        var URL = string.Format(Static_ServiceVariable.ServiceURL_RetailerSaleReport, fromDate.ToString("yyyy-MM-dd"), toDate.ToString("yyyy-MM-dd"));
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
                // Status is not consulted here, so the rows are bound and summed as returned. Each
                // total is formatted with two decimals; for example, sales of 10.5 and 4 show as
                // 14.50.
                var response = JsonConvert.DeserializeObject<RetailerSaleReport_Response>(uwr.downloadHandler.text);
                grid.BindDataToGrid(response.datalist);
                TextTotalSale.text = response.datalist.Sum(x => x.SalePoint).ToString("0.00");
                TextTotalClaim.text = response.datalist.Sum(x => x.ClaimPoint).ToString("0.00");
                TextTotalCommi.text = response.datalist.Sum(x => x.Commi).ToString("0.00");
                TextTotalBonus.text = response.datalist.Sum(x => x.BONUS).ToString("0.00");
                TextTotalNTP.text = response.datalist.Sum(x => x.NTP).ToString("0.00");
                // The range label breaks after the dash, so the end date sits on a second line. It
                // uses day-month-year order, unlike the URL's year-month-day.
                TextDateRange.text = fromDate.ToString("dd-MM-yyyy") + " -" + System.Environment.NewLine + toDate.ToString("dd-MM-yyyy");
            }
            else
            {
                // Network failures are tagged Ethernet, which the handler below turns into the
                // login scene. Other errors are tagged Server, which reloads the current scene.
                if (uwr.isNetworkError)
                {
                    _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_Function.TruncateLongString(uwr.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet);
                }
                else
                {
                    _ErrorDialog.ShowError(Static_FixedVariable.Message_UnableToCollectReport, Static_Function.TruncateLongString(uwr.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Server);
                }
            }
        }

    }

    public void CloseWindow()
    {
        gameObject.SetActive(false);
    }

    public void PrintReport()
    {
        // An empty grid prints nothing. The totals are recomputed from the rows the grid holds
        // rather than read from the labels, then converted from double to decimal for the print
        // call.
        var GridData = grid.Data.ToList();

        if (GridData == null || GridData.Count()<1)
            return;


        double totalSale = GridData.Sum(x => x.SalePoint);
        double totalClaim = GridData.Sum(x => x.ClaimPoint);
        double totalCommi = GridData.Sum(x => x.Commi);
        double totalBonus = GridData.Sum(x => x.BONUS);
        double totalNTP = GridData.Sum(x => x.NTP);

        // printController is only found in Start; with no PrintHandler nothing is printed.
        if (printController == null)
            return;
        printController.PrintReport(Static_RuntimeVariable.Retailer_Data.Code
            ,Static_RuntimeVariable.Retailer_Data.UserName
            ,_fromDate
            ,_toDate
            ,(decimal)totalSale
            , (decimal)totalClaim
            , (decimal)totalCommi
            , (decimal)totalBonus
            , (decimal)totalNTP
            , Static_RuntimeVariable.Draw_Data.CurrentTime
            , Static_RuntimeVariable.Retailer_Data.Balance);

    }

   

    public void OnSystemError_Handler(ErrorCategory errorCategory)
    {
        // Only Ethernet, Server and Danger load a scene; every other category only closes the
        // dialog below.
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
