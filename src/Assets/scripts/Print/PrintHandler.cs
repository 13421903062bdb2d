/*
 * Connects game screens to AndroidPrintWrapper. Start creates the wrapper and registers this
 * class's onState, onError and onEvent as the printer callbacks; each print request is then
 * forwarded with the brand name, retailer code and logo location filled in from static settings.
 * Ticket, cancel and claim printing each return early unless the matching retailer setting allows
 * it. The callbacks write Static_PrinterVariable.IsConnected and HasError, which the wrapper
 * checks before printing and connecting, and report their outcome in a popup.
 */
using Assets.scripts.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using Static;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.scripts.Print
{
    public class PrintHandler : MonoBehaviour
    {
        #region Private Variables
        [SerializeField]
        public popupScript popupMsg;

        private AndroidPrintWrapper androidPrintWrapper;
        #endregion
        #region Unity Methods
        /// <summary>
        /// Init has to run before any print or connect call so the Java instance carries these
        /// callbacks; the methods below use androidPrintWrapper without null checks.
        /// </summary>
        void Start()
        {
            androidPrintWrapper = new AndroidPrintWrapper();

            androidPrintWrapper.Init(onState, onError, onEvent);
        }
        #endregion

        #region Public Methods
        public void PrintTicket(string drawName, int gameID,
                DateTime drawTime, DateTime TicketTime, decimal totalPoint, List<Models.TicketPost_Request.TicketDetails> Details,
                string barcode, bool needPrint, bool DefaultPrinterFormat)
        {
            if (!Static_RuntimeVariable.Retailer_Data.IsPrintTicket)
                return;

            decimal TotalQnty = Details.Sum(x => x.Qnty);
            // Point and Qnty become strings here; the wrapper parses Qnty back with
            // Convert.ToDecimal, so the text must stay parseable under the current culture.
            List<PrintItems> printItems = Details.Select(x => new PrintItems() { Item = x.Item, Point = x.Point.ToString(), Qnty = x.Qnty.ToString() }).ToList();

            // needPrint is passed into the wrapper's Duplicate parameter, so true adds the
            // duplicate marker line, and DefaultPrinterFormat selects the two-items-per-line
            // layout.
            androidPrintWrapper.PrintTicket(Static_BrandVariable.BrandName,
                Static_RuntimeVariable.Retailer_Data.Code,
                drawName, gameID,
                drawTime, TicketTime, totalPoint, printItems,
                barcode, Static_BrandVariable.PrintLogoLocation, needPrint, TotalQnty, DefaultPrinterFormat);

        }
        public void PrintTicket(string drawName, int gameID,
                DateTime drawTime, DateTime TicketTime, double totalPoint, List<Models.TicketPost_Request.TicketDetails> Details,
                string barcode, bool needPrint, bool DefaultPrinterFormat)
        {
            // Casting double to decimal throws OverflowException for NaN, infinity or values
            // beyond decimal's range; otherwise this overload only forwards.
            PrintTicket(drawName, gameID, drawTime, TicketTime, (decimal)totalPoint, Details, barcode, needPrint, DefaultPrinterFormat);
        }
        public void PrintCancel(string drawName, int ticketID, int gameID, DateTime drawtime, decimal playPoint, DateTime cancelTime)
        {
            if (!Static_RuntimeVariable.Retailer_Data.IsPrintCancel)
                return;

            androidPrintWrapper.PrintCancel(Static_BrandVariable.BrandName,
                Static_RuntimeVariable.Retailer_Data.Code,
                drawName, ticketID, gameID, drawtime, playPoint, cancelTime, Static_BrandVariable.PrintLogoLocation);
        }
        public void PrintClaim(string drawName, int ticketID, int gameID, DateTime drawtime, decimal playPoint, decimal claimPoint, DateTime ClaimTime)
        {
            if (!Static_RuntimeVariable.Retailer_Data.IsPrintClaim)
                return;

            androidPrintWrapper.PrintClaim(Static_BrandVariable.BrandName,
                Static_RuntimeVariable.Retailer_Data.Code,
                drawName, ticketID, gameID, drawtime, playPoint, claimPoint, ClaimTime, Static_BrandVariable.PrintLogoLocation);
        }
        public void PrintReport(string retailerCode, string retailerName, DateTime reportDateFrom, DateTime reportDateTo, decimal totalSalePoint,
            decimal totalClaimPoint, decimal totalCommiPoint, decimal totalBonusPoint, decimal totalNTP, DateTime reportTime, decimal OperatorBalance)
        {
            // No retailer setting gates the report, unlike ticket, cancel and claim printing.
            androidPrintWrapper.PrintSaleReport(Static_BrandVariable.BrandName, retailerCode,
                retailerName, reportDateFrom, reportDateTo, totalSalePoint, totalClaimPoint, totalCommiPoint, totalBonusPoint, totalNTP,
                reportTime, Static_BrandVariable.PrintLogoLocation, OperatorBalance);
        }

        public Dictionary<string, string> PrinterList()
        {
            return androidPrintWrapper.PrinterList();

        }
        public void SavePrinterAddress(string printerAddress, string printerName)
        {
            // Order matters: save the address, destroy and clear state, register callbacks on a
            // new instance, then connect to the address just saved.
            androidPrintWrapper.SavePrinterAddress(printerAddress, printerName);
            androidPrintWrapper.Destroy();
            androidPrintWrapper.Init(onState, onError, onEvent);
            androidPrintWrapper.ConnectPrinter();
        }
        public void TestPrint()
        {
            androidPrintWrapper.TestPrint(Static_BrandVariable.BrandName);
        }
        #endregion 

        public void ConnectPrinter()
        {
            // When already connected there is no reconnect and no popup.
            if (Static_PrinterVariable.IsConnected)
                return;

            string printerAddress = string.Empty;

            if (ZPlayerPrefs.HasKey(Static_FixedVariable.key_PrinterAddress)) printerAddress = ZPlayerPrefs.GetString(Static_FixedVariable.key_PrinterAddress);

            // A missing key and a stored empty string both end in the not-selected warning without
            // touching the wrapper.
            if (string.IsNullOrEmpty(printerAddress))
            {
                popupMsg.ShowPopup(Static_FixedVariable.Message_PrinterNotSelected, ErrorSeverity.Warning);
                return;
            }

            androidPrintWrapper.ConnectPrinter();
        }

        #region Printer Call Back Methods
        public void onState(int state)
        {
            // Only the three connected and three disconnected codes change state; any other code
            // is ignored. Both branches clear HasError, which unblocks the wrapper's
            // ConnectPrinter.
            if (state == Static_PrinterVariable.BT_STATE_CONNECTED
                || state == Static_PrinterVariable.USB_STATE_CONNECTED
                || state == Static_PrinterVariable.WIFI_STATE_CONNECTED)
            {
                Static_PrinterVariable.IsConnected = true;
                Static_PrinterVariable.HasError = false;
                popupMsg.ShowPopup(Static_PrinterVariable.StatusByCode(state), ErrorSeverity.Success);
            }

            if (state == Static_PrinterVariable.BT_STATE_DISCONNECTED
                || state == Static_PrinterVariable.USB_STATE_DISCONNECTED
                || state == Static_PrinterVariable.WIFI_STATE_DISCONNECTED)
            {
                Static_PrinterVariable.IsConnected = false;
                Static_PrinterVariable.HasError = false;
                popupMsg.ShowPopup(Static_PrinterVariable.StatusByCode(state), ErrorSeverity.Danger);
            }
        }
        public void onError(int errorCode)
        {
            // HasError stays set until a connected or disconnected state arrives or the wrapper's
            // Destroy runs.
            Static_PrinterVariable.HasError = true;
            popupMsg.ShowPopup(Static_PrinterVariable.ErrorByCode(errorCode), ErrorSeverity.Danger);
        }
        public void onEvent(PrinterEvent printerEvent)
        {
            int intValue = 0;
            // The event is read by parsing its ToString text as an int; text that does not parse
            // leaves intValue at 0, which is then compared like any other code.
            int.TryParse(printerEvent.ToString(), out intValue);

            if (intValue == Static_PrinterVariable.CONTEXT_ERROR)
            {
                Static_PrinterVariable.HasError = true;
                popupMsg.ShowPopup(Static_PrinterVariable.ErrorByCode(intValue), ErrorSeverity.Danger);
            }
        }
        #endregion
    }
}
