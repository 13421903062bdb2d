/*
 * Keeps process-wide client state in static members: the selected game type and lobby position,
 * chip and input settings, the login, result, ticket and draw replies, and lists for repeat cards,
 * advance draws and common settings. G100D_Preserve holds series selections, placed items and a
 * quantity multiplier, and it builds combined series numbers by joining digits as text. Values
 * persist until code replaces them, and every reader shares the same instances.
 */
using Models;
using System.Collections.Generic;
using static Static.G100D_Preserve;

namespace Static
{
    public static class Static_RuntimeVariable
    {
        public static GameType SelectedGameType { get; set; }

        public static int LobbyPageSelectedGameIndex { get; set; }

        public static int LastOpenedGame { get; set; }

        public static int DefaultChip { get; set; } = 1;

        public static int AdvanceSelectedCount { get; set; } = 0;

        /// <summary>
        /// Static initializers run in text order, so DefaultChip is already 1 here and SelectedChip
        /// starts at 1. Later changes to DefaultChip do not move SelectedChip.
        /// </summary>
        public static int SelectedChip { get; set; } = DefaultChip;

        public static bool EraseModeEnabled { get; set; } = false;

        public static bool LockUserInput { get; set; } = false;

        /// <summary>
        /// Built once at type initialization with the access code from Static_ServiceVariable. The
        /// other request fields keep their defaults of 0 and false until set.
        /// </summary>
        public static Common_Request Common_Request { get; set; } = new()
        {
            AccessCode = Static_ServiceVariable.AccessCode
        };

        public static RetailerLogin_Response Retailer_Data { get; set; }

        public static GetResult_Response Result_Data { get; set; }

        public static TicketPost_Response Ticket_Data { get; set; }

        public static GetGameDetails_Response Draw_Data { get; set; }

        /// <summary>
        /// These are public fields, not properties, and start as empty lists, so they are not null
        /// unless code assigns null.
        /// </summary>
        public static List<TicketPost_Request.TicketDetails> RepeatCardData = new List<TicketPost_Request.TicketDetails>();

        public static List<DrawTimeList_Response.DrawTimeList> AdvanceDrawData = new List<DrawTimeList_Response.DrawTimeList>();

        public static List<Sett_CommonKeyVal_Response.Sett_CommonKeyVal> CommonSettings = new List<Sett_CommonKeyVal_Response.Sett_CommonKeyVal>();

        public static bool SettingsFromLobby { get; set; } = false;

        public static bool ChangePassFromLobby { get; set; } = false;

        public static double G2DLastTicketAmt { get; set; } = 0.00;

        public static double G4DLastTicketAmt { get; set; } = 0.00;

        /// <summary>
        /// One shared instance; assigning a new one drops all of its selections and lists at once.
        /// </summary>
        public static G100D_Preserve G100D { get; set; } = new G100D_Preserve();


        /// <summary>
        /// Swaps in an empty object, so later reads see default values instead of a null reference.
        /// </summary>
        public static void Retailer_Data_clear()
        {
            Retailer_Data = new RetailerLogin_Response();
        }

        public static void Result_Data_clear()
        {
            // Unlike the two other clear methods, this one leaves null, so Result_Data must be
            // null-checked after a clear.
            Result_Data = null;
        }

        public static void Ticket_Data_clear()
        {
            Ticket_Data = new TicketPost_Response();
        }
    }

    public class G100D_Preserve
    {
        public System.Int32 ActiveSeriesC { get; set; } = 0;
        public System.Int32 ActiveSeriesR { get; set; } = 0;
        public System.Int32 ActiveSeriesCnR
        {
            // Joins the two numbers as decimal text and parses the result as a 16-bit integer: C=3
            // and R=7 give "37", which is 37. A joined value above 32767, such as C=3276 and R=8
            // giving "32768", makes Convert.ToInt16 throw an OverflowException.
            get { return System.Convert.ToInt16(ActiveSeriesC.ToString() + ActiveSeriesR.ToString()); }
        }
        public System.Collections.Generic.List<System.Int32> SelectedSeriesC { get; set; } = new List<int>();
        public System.Collections.Generic.List<System.Int32> SelectedSeriesR { get; set; } = new List<int>();
        public System.Collections.Generic.List<System.Int32> SelectedSeriesCnR
        {
            get {
                // The getter writes as well as reads: an empty list is replaced by a list holding
                // 0, so reading this property changes SelectedSeriesC or SelectedSeriesR.
                if (SelectedSeriesC.Count == 0) { SelectedSeriesC = new List<int> { 0 }; }
                if (SelectedSeriesR.Count == 0) { SelectedSeriesR = new List<int> { 0 }; }
                List<int> seriesCnR = new List<int>();
                // Cross product with C as the outer loop and R as the inner one: C={1,2} and
                // R={3,4} give 13, 14, 23, 24. With C empty and R={5}, C becomes {0} and the
                // joined text "05" gives 5.
                foreach (int cn in SelectedSeriesC) { foreach (int rn in SelectedSeriesR) { seriesCnR.Add(System.Convert.ToInt16(cn.ToString() + rn.ToString())); } }
                // A new list on each read, so changing it leaves the selections untouched.
                return seriesCnR;
            }
        }
        /// <summary>
        /// A public field with no initializer, so it is null until assigned.
        /// </summary>
        public System.Collections.Generic.List<System.Int32> LastSelectedSeriesCnR;

        public System.Int32 QntyMultiplier
        {
            // Reads the global SelectedGameType, so the same instance returns 2 or 10 depending on
            // which game is selected when the property is read.
            get { if (Static_RuntimeVariable.SelectedGameType == GameType.G100D) { return 2; } else { return 10; } }
        }


        public class PlacedData
        {
            public System.String Item { get; set; }
            public System.Int32 ChanceID { get; set; }
            public System.Int32 Point { get; set; }
            public System.Int32 FinalQnty { get; set; }
        }

        public System.Int32 LastTicketID { get; set; }

        public List<PlacedData> CardList { get; set; } = new List<PlacedData>();

        public List<PlacedData> TempCopyList { get; set; } = new List<PlacedData>();

        /// <summary>
        /// Public fields that default to false.
        /// </summary>
        public System.Boolean AllRow = false;
        public System.Boolean AllCol = false;
    }
}
