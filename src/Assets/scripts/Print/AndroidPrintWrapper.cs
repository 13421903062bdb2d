/*
 * Wraps one Java printer object reached through Unity's AndroidJavaObject bridge and turns receipt
 * data into a fixed sequence of calls on it. Init swaps in an instance obtained from the library's
 * static getInstance with a PrinterCallback, and _mCallbackRegistered records that so later Init
 * calls keep it. SavePrinterAddress and Destroy call destroy on the instance and clear both
 * fields, so the next Init registers callbacks again. Every print method returns early unless
 * Static_PrinterVariable.IsConnected is set, a flag maintained by the state callback and cleared
 * by Destroy; each ends with a cut. ConnectPrinter connects to the address SavePrinterAddress
 * stored in ZPlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Static;

namespace Assets.scripts.Print
{
    public class AndroidPrintWrapper : MonoBehaviour
    {
        #region  Private Variable
        /// <summary>
        /// Java-side printer instance; null until the getter or Init first fills it, and reset to
        /// null by SavePrinterAddress and Destroy.
        /// </summary>
        private AndroidJavaObject _mAndroidJavaObject;
        /// <summary>
        /// Set once _mAndroidJavaObject came from getInstance with the callbacks, not from the lazy getter.
        /// </summary>
        private bool _mCallbackRegistered;
        /// <summary>
        /// Lazily constructs a plain instance with no callbacks whenever the field is null, so
        /// members used after Destroy reach a fresh object rather than null; Init also needs this
        /// getter so it has an object to call the static getInstance through.
        /// </summary>
        public AndroidJavaObject MAndroidJavaObject
        {
            get
            {
                if (_mAndroidJavaObject == null)
                {
                    _mAndroidJavaObject = new AndroidJavaObject("com.example.hoinprinterlib.HoinPrinter");
                }
                return _mAndroidJavaObject;
            }
        }
        #endregion

        #region Public Method

        public void Init(Action<int> actionOnState, Action<int> actionOnError, Action<PrinterEvent> actionOnEvent)
        {
            // Unity's current Android activity is handed to getInstance as its first argument.
            AndroidJavaObject unityActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
            // The instance is only replaced when it has no callbacks yet (none exists, or the lazy
            // getter made a plain one), so callbacks can only be re-registered after Destroy clears it.
            if (!_mCallbackRegistered)
            {
                // The communication mode enum is passed as its int value, and the three delegates
                // are wrapped in a PrinterCallback proxy so the Java side can call back into C#;
                // the returned object replaces whatever the getter created.
                _mAndroidJavaObject = MAndroidJavaObject.CallStatic<AndroidJavaObject>("getInstance", unityActivity, (int)Static_PrinterVariable.CommunicationMode, new PrinterCallback(actionOnState, actionOnError, actionOnEvent));
                _mCallbackRegistered = true;
            }
        }
        /// <summary>
        /// Lists paired devices as address-to-name pairs by converting the Java collection to an
        /// array and reading getName and getAddress on each; a null collection, a null array or any
        /// exception yields an empty dictionary.
        /// </summary>
        public Dictionary<string, string> PrinterList()
        {
            try
            {
                AndroidJavaObject pairedDeviceList = MAndroidJavaObject.Call<AndroidJavaObject>("getPairedDevice");
                if (pairedDeviceList == null)
                {
                    return new Dictionary<string, string>();
                }

                AndroidJavaObject[] devices = pairedDeviceList.Call<AndroidJavaObject[]>("toArray");

                if (devices == null)
                {
                    return new Dictionary<string, string>();
                }
                Dictionary<string, string> list = new Dictionary<string, string>();
                foreach (AndroidJavaObject device in devices)
                {
                    string name = device.Call<string>("getName");
                    string address = device.Call<string>("getAddress");
                    // Keyed by address, so two devices with the same address make Add throw; the
                    // catch below then discards the whole list and returns it empty.
                    list.Add(address, name);
                }
                return list;
            }
            catch (Exception)
            {
                return new Dictionary<string, string>();
            }
        }
        /// <summary>
        /// Stores the chosen printer in ZPlayerPrefs, where ConnectPrinter later reads the address,
        /// then destroys the current Java instance and clears the callback flag so the next Init
        /// can register callbacks on a new one.
        /// </summary>
        public void SavePrinterAddress(string printerAddress, string printerName)
        {
            ZPlayerPrefs.SetString(Static_FixedVariable.key_PrinterAddress, printerAddress);
            ZPlayerPrefs.SetString(Static_FixedVariable.key_PrinterName, printerName);

            MAndroidJavaObject.Call("destroy");
            _mAndroidJavaObject = null;
            _mCallbackRegistered = false;
        }
        /// <summary>
        /// This method is for test print. call this method to print to make sure the printer is working.
        /// </summary>
        public void TestPrint(string printBrandName)
        {
            // This flag is the only gate, so a print issued while no connected state has been
            // reported is dropped silently.
            if (!Static_PrinterVariable.IsConnected || MAndroidJavaObject == null)
                return;

            MAndroidJavaObject.Call(
                "setCenter",
                true
                );
            MAndroidJavaObject.Call(
                "printText",
                printBrandName,
                false,
                false,
                true,
                true
                );
            // testCutting ends each printout; every print method in this class finishes with it.
            MAndroidJavaObject.Call(
                "testCutting");

        }
        /// <summary>
        /// Close the serial port and release resources. Call this method when your activity destroy to release system resources.
        /// (If you call close() method, the listening thread will be released at the same time. If you want to call connect() method again, 
        /// please create a PrinterCallback.java and register it with registerCallback() method first.)
        /// </summary>
        public void Destroy()
        {
            // Like SavePrinterAddress it destroys and forgets the instance, and it also clears
            // both shared status flags: IsConnected, so print calls stop until a new connected
            // state arrives, and HasError, so ConnectPrinter is no longer blocked.
            MAndroidJavaObject.Call("destroy");
            _mAndroidJavaObject = null;
            _mCallbackRegistered = false;
            Static_PrinterVariable.HasError = false;
            Static_PrinterVariable.IsConnected = false;
        }
        /// <summary>
        /// Builds a ticket in this order: centered logo when a path is given, three header lines, a
        /// block of labelled details, the item list, a QR code of the barcode, the ticket ID
        /// footer, an optional duplicate marker, then a cut.
        /// </summary>
        public void PrintTicket(string printBrandName, string terminalName, string drawName, int gameID,
                DateTime drawTime, DateTime TicketTime, decimal totalPoint, List<PrintItems> Details,
                string barcode, string logo, bool Duplicate, decimal totalQuantity, bool DoubleRow = true)
        {
            if (!Static_PrinterVariable.IsConnected || MAndroidJavaObject == null)
                return;

            // The incoming totalQuantity is replaced by the sum of the items' Qnty strings, each
            // parsed with Convert.ToDecimal under the current culture; a null Qnty counts as 0 and
            // a non-numeric one throws FormatException out of this method. Example: quantities
            // "2", "5" and "3" print Total Quantity 10.
            totalQuantity = Details.Sum(x => Convert.ToDecimal(x.Qnty));

            MAndroidJavaObject.Call(
               "setCenter",
               true
               );
            // logo is passed through as a string for the Java side to resolve; null or empty skips
            // the image.
            if (!string.IsNullOrEmpty(logo))
            {
                MAndroidJavaObject.Call(
                    "printImage",
                    logo, true
                    );
            }
            MAndroidJavaObject.Call(
                "printText",
                "FOR AMUSEMENT ONLY",
                false,
                false,
                false,
                true);
            MAndroidJavaObject.Call(
                "printText",
                printBrandName,
                false,
                false,
                true,
                true);
            MAndroidJavaObject.Call(
                "printText",
                drawName,
                false,
                false,
                true,
                true);

            // One printText call carries all detail lines joined with Environment.NewLine,
            // starting with a blank line. Times use a 12-hour clock with AM/PM, so a 14:30 draw
            // prints as 02:30 PM, and the ticket time adds seconds.
            MAndroidJavaObject.Call("printText",
               Environment.NewLine +
               "Terminal Code:   " + terminalName + Environment.NewLine +
               "Game ID:   " + gameID.ToString() + Environment.NewLine +
               "Draw Time:   " + drawTime.ToString("dd-MM-yy hh:mm tt") + Environment.NewLine +
               "Ticket Time:   " + TicketTime.ToString("dd-MM-yy hh:mm:ss tt") + Environment.NewLine +
                "Total Quantity:   " + totalQuantity.ToString() + Environment.NewLine +
               "Total Point:   " + totalPoint.ToString(),
               false,
               false,
               false,
               false);

            // The item block starts with a dashed separator line and is sent as a single text
            // call.
            var TitleText = "---------------------" + Environment.NewLine;
            int count = Details.Count;
            if (DoubleRow)
            {
                // Two items per printed line, stepping i by 2. Example with items A, B, C: i = 0
                // gives "A-qtyA    B* qtyB" plus a newline, and i = 2 gives "C-qtyC" with no
                // partner and no trailing newline. The left item uses "-" and the right one "* "
                // as its separator.
                for (int i = 0; i < count; i = i + 2)
                {
                    TitleText += Details[i].Item + "-" + Details[i].Qnty;
                    if (i < count - 1)
                        TitleText += "    " + Details[i + 1].Item + "* " + Details[i + 1].Qnty + Environment.NewLine;
                }
            }
            else
            {
                // One item per line, formatted as item, "* " and quantity, each followed by a
                // newline.
                for (int i = 0; i < count; i++)
                {
                    TitleText += Details[i].Item + "* " + Details[i].Qnty + Environment.NewLine;
                }
            }
            MAndroidJavaObject.Call(
               "printText",
                TitleText,
               false,
               false,
               false,
               false);

            // Centering is requested again after the text blocks, before the QR code and footer.
            MAndroidJavaObject.Call(
                "setCenter",
                true
                );
            // An empty barcode skips the QR code, but the footer below still prints with an empty
            // ticket ID.
            if (!string.IsNullOrEmpty(barcode))
            {
                MAndroidJavaObject.Call(
                    "printQRCode", 
                    barcode
                    );
            }
            MAndroidJavaObject.Call(
                "printText",
                "Ticket ID#" + barcode + Environment.NewLine + "**Ticket not for sale**",
                false,
                false,
                false,
                true);

            // Duplicate adds a marker line below the footer; it does not print the ticket a second
            // time.
            if (Duplicate)
            {
                MAndroidJavaObject.Call(
                   "printText",
                    "**Duplicate**",
                   false,
                   false,
                   false,
                   true);
            }

            MAndroidJavaObject.Call("testCutting");

        }
        /// <summary>
        /// Cancel receipt: the same opening as a ticket plus a CANCEL RECEIPT title, then one
        /// detail block and a cut; there is no item list or QR code.
        /// </summary>
        public void PrintCancel(string printBrandName, string terminalName, string drawName, int ticketID, int gameID, DateTime drawtime, decimal playPoint, DateTime cancelTime, string logo)
        {
            if (!Static_PrinterVariable.IsConnected || MAndroidJavaObject == null)
                return;

            MAndroidJavaObject.Call(
                "setCenter",
                true
                );
            if (!string.IsNullOrEmpty(logo))
            {
                MAndroidJavaObject.Call(
                    "printImage",
                    logo,
                    true
                    );
            }
            MAndroidJavaObject.Call(
                "printText",
                "FOR AMUSEMENT ONLY",
                false,
                false,
                false,
                true);
            MAndroidJavaObject.Call(
                "printText",
                printBrandName,
                false,
                false,
                true,
                true);
            MAndroidJavaObject.Call(
                "printText",
               "CANCEL RECEIPT",
                false,
                false,
                true,
                true);
            MAndroidJavaObject.Call(
                "printText",
                drawName,
                false,
                false,
                true,
                true);

            // Unlike the ticket body, this block has no leading blank line, and the ticket ID is
            // printed as a plain number.
            MAndroidJavaObject.Call("printText",
               "Terminal Code:   " + terminalName + Environment.NewLine +
               "Ticket ID:   " + ticketID.ToString() + Environment.NewLine +
               "Game ID:   " + gameID.ToString() + Environment.NewLine +
               "Draw Time:   " + drawtime.ToString("dd-MM-yy hh:mm tt") + Environment.NewLine +
               "Play Point:   " + playPoint.ToString() + Environment.NewLine +
               "Cancel Time:   " + cancelTime.ToString("dd-MM-yy hh:mm:ss tt")
                ,
               false,
               false,
               false,
               false);

            MAndroidJavaObject.Call(
                "testCutting"
                );
        }
        /// <summary>
        /// The claim receipt follows the cancel layout with a CLAIM RECEIPT title and an extra
        /// Claim Point line.
        /// </summary>
        public void PrintClaim(string printBrandName, string terminalName, string drawName, int ticketID, int gameID,
            DateTime drawtime, decimal playPoint, decimal claimPoint, DateTime ClaimTime, string logo)
        {
            if (!Static_PrinterVariable.IsConnected || MAndroidJavaObject == null)
                return;

            MAndroidJavaObject.Call(
                "setCenter",
                true
                );
            if (!string.IsNullOrEmpty(logo))
            {
                MAndroidJavaObject.Call(
                    "printImage",
                    logo, true
                    );
            }

            MAndroidJavaObject.Call(
                "printText",
                "FOR AMUSEMENT ONLY",
                false,
                false,
                false,
                true);
            MAndroidJavaObject.Call(
                "printText",
                printBrandName,
                false,
                false,
                true,
                true);
            MAndroidJavaObject.Call(
                "printText",
               "CLAIM RECEIPT",
                false,
                false,
                true,
                true);
            MAndroidJavaObject.Call(
                "printText",
                drawName,
                false,
                false,
                true,
                true);

            MAndroidJavaObject.Call("printText",
               "Terminal Code:   " + terminalName + Environment.NewLine +
               "Ticket ID:   " + ticketID.ToString() + Environment.NewLine +
               "Game ID:   " + gameID.ToString() + Environment.NewLine +
               "Draw Time:   " + drawtime.ToString("dd-MM-yy hh:mm tt") + Environment.NewLine +
               "Play Point:   " + playPoint.ToString() + Environment.NewLine +
               "Claim Point:   " + claimPoint.ToString() + Environment.NewLine +
               "Claim Time:   " + ClaimTime.ToString("dd-MM-yy hh:mm:ss tt")
                , false, false, false, false);

            MAndroidJavaObject.Call(
                "testCutting"
                );
        }
        /// <summary>
        /// Sale report: no draw-name line; the detail block lists the terminal, the date range as
        /// dd-MM-yyyy with no time, the point totals, the operator balance and a report time to the
        /// minute.
        /// </summary>
        public void PrintSaleReport(string printBrandName, string retailerCode, string retailerName, DateTime reportDateFrom, DateTime reportDateTo,
            decimal totalSalePoint, decimal totalClaimPoint, decimal totalCommiPoint, decimal totalBonusPoint, decimal totalNTP, DateTime reportTime, string logo, decimal OperatorBalance)
        {
            if (!Static_PrinterVariable.IsConnected || MAndroidJavaObject == null)
                return;

            MAndroidJavaObject.Call(
                "setCenter",
                true
                );
            if (!string.IsNullOrEmpty(logo))
            {
                MAndroidJavaObject.Call(
                   "printImage",
                   logo, true
                   );
            }
            MAndroidJavaObject.Call(
                "printText",
                "FOR AMUSEMENT ONLY",
                false,
                false,
                false,
                true);
            MAndroidJavaObject.Call(
                "printText",
                printBrandName,
                false,
                false,
                true,
                true);
            MAndroidJavaObject.Call(
                "printText",
                "RETAILER SALE REPORT",
                false,
                false,
                true,
                true);

            // Decimal ToString keeps the value's scale and uses the current culture, so 12.50m
            // prints as "12.50".
            MAndroidJavaObject.Call("printText",
               "Terminal Code:   " + retailerCode + Environment.NewLine +
               "Terminal Name:   " + retailerName + Environment.NewLine +
               "Date from :   " + reportDateFrom.ToString("dd-MM-yyyy") + Environment.NewLine +
               "Date To:   " + reportDateTo.ToString("dd-MM-yyyy") + Environment.NewLine +
               "Total Sale Point:   " + totalSalePoint.ToString() + Environment.NewLine +
               "Total Claim Point:   " + totalClaimPoint.ToString() + Environment.NewLine +
               "Total Commi Point:   " + totalCommiPoint.ToString() + Environment.NewLine +
               "Total Bonus Point:   " + totalBonusPoint.ToString() + Environment.NewLine +
               "Operator Balance:   " + OperatorBalance.ToString() + Environment.NewLine +
               "Total NTP:   " + totalNTP.ToString() + Environment.NewLine +
               "Report Time:   " + reportTime.ToString("dd-MM-yy hh:mm tt")
                , false, false, false, false);

            MAndroidJavaObject.Call(
                "testCutting"
                );
        }
        /// <summary>
        /// If you want to specify the address of the connected device to connect, use this method. The mac address is used as the address.
        /// Slower than connect(). Never call it on the main thread.
        /// </summary>
        public void ConnectPrinter()
        {
            // With no address saved this returns without touching the Java object.
            string connectedDeviceAddress = ZPlayerPrefs.GetString(Static_FixedVariable.key_PrinterAddress);

            if (string.IsNullOrEmpty(connectedDeviceAddress))
                return;

            // A pending error blocks reconnecting until a state callback or Destroy clears
            // HasError. The call goes to whatever instance the getter returns, which carries
            // callbacks only if Init ran after the last Destroy.
            if (!Static_PrinterVariable.HasError)
                MAndroidJavaObject?.Call("connect", connectedDeviceAddress);
        }
        #endregion 
    }
}
