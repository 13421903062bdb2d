/*
 * Holds the connection constants for the game service: an access code, a certificate key string,
 * request timeouts, JSON content-type header values and the endpoint URLs. Every member is an
 * expression-bodied property, so each read recomputes its value. The endpoints are rebuilt from
 * ServiceBaseURL, which checks the GAME_SERVICE_URL environment variable on every read. URLs
 * containing {0}, {1} and so on are composite-format templates for string.Format to fill.
 */
namespace Static
{
    public static class Static_ServiceVariable
    {
        /// <summary>
        /// Static_RuntimeVariable.Common_Request also reads this once at type initialization and
        /// keeps that copy.
        /// </summary>
        public static System.String AccessCode => "YOUR_ACCESS_CODE";

        public static System.String CertificatePublicKey => "3082010A0282010100D9C2A964D2ED24DAC3CF3AFDFCAC24EC680AB3D0EC96FC8D9CA01B11577D31348C908F09C95E5F02DC1A7BC43AEC9A0E173651A4AAA8A3CF41B90CE7AA83D03C893B03882CB4F84C354FDE67B927F38AC38C5F995B12DC6F3ECC9D4A30F825CDE07D70B669923B32314595E08BB357653070B8404790C377120A0A97F13559479B95FEE3FEA03664D539593118C66C3D831E0569065A32549F26FE2301D48E969E448893D3B01EDA3EBE0127BF3FEB1A8C1EE8AE082986F0B8BB805DAC9CC5522F447A65D985D7DFEE437D3CD58C86B025BD25FB2BF35656CFFC12D3ED274C48EF8A2697759EA3EC464234E2338C4842BDF013A63AC1304E67A347169D622A810203010001";

        /// <summary>
        /// Two timeout values, 20 and 60, so the draw-data timeout is three times the general one.
        /// Their unit depends on the code that applies them.
        /// </summary>
        public static System.Int32 ServiceRequestTimeout => 20;

        public static System.Int32 DrawDataRequestTimeout => 60;

        /// <summary>
        /// Header name and value, used as a pair to mark request bodies as JSON.
        /// </summary>
        public static System.String ServiceRequestContentHeader => "Content-Type";

        public static System.String ServiceRequestContentType => "application/json";

        /// <summary>
        /// Ends with a slash, so every endpoint below appends its path without a leading slash. A
        /// base without the slash would join the host and path together. The environment variable
        /// GAME_SERVICE_URL, when set, takes the place of the constant.
        /// </summary>
        private static System.String ServiceBaseURL => System.Environment.GetEnvironmentVariable("GAME_SERVICE_URL") ?? "https://api.gameservice.example/";

        /// <summary>
        /// A second host, used by DownloadURL_APK and by no other member.
        /// </summary>
        private static System.String DomainBaseURL => "https://www.gameservice.example/";
        
        public static System.String ServiceURL_RetailerLogin => $"{ServiceBaseURL}api/Client/RetailerLogin";
        
        public static System.String ServiceURL_AuthTokenHit => $"{ServiceBaseURL}api/Client/AuthTokenHit";

        public static System.String ServiceURL_TicketPost => $"{ServiceBaseURL}api/Client/TicketPost";

        public static System.String ServiceURL_GetResult => $"{ServiceBaseURL}api/Client/GetResult";

        /// <summary>
        /// The path is GetGameDetailsNew, not GetGameDetails. The doubled braces in the
        /// interpolated string yield a literal {0}, so string.Format(url, true) appends
        /// LeaveFootprint=True, because a bool formats as True.
        /// </summary>
        public static System.String ServiceURL_GetGameDetails => $"{ServiceBaseURL}api/Client/GetGameDetailsNew?LeaveFootprint={{0}}";

        public static System.String ServiceURL_GetRecentResult => $"{ServiceBaseURL}api/Client/GetRecentResult";

        public static System.String ServiceURL_RetailerLogout => $"{ServiceBaseURL}api/Client/RetailerLogout";

        /// <summary>
        /// The old and new passwords travel as OldPass and NewPass in the posted body, not in the URL.
        /// </summary>
        public static System.String ServiceURL_RetailerPasswordChange => $"{ServiceBaseURL}api/Client/RetailerPasswordChange";

        /// <summary>
        /// Two slots, Date and then UnclaimOnly. string.Format inserts values without URL encoding,
        /// so date text containing spaces or slashes reaches the query unchanged unless the caller
        /// escapes it first.
        /// </summary>
        public static System.String ServiceURL_RetailerTicketList => $"{ServiceBaseURL}api/Client/RetailerTicketList?Date={{0}}&UnclaimOnly={{1}}";

        public static System.String ServiceURL_RetailerTicketDetails => $"{ServiceBaseURL}api/Client/RetailerTicketDetails?TicketID={{0}}";

        public static System.String ServiceURL_RetailerSaleReport => $"{ServiceBaseURL}api/Client/RetailerSaleReport?FromDate={{0}}&ToDate={{1}}";

        /// <summary>
        /// Takes the access code as its single query slot.
        /// </summary>
        public static System.String ServiceURL_PingTest => $"{ServiceBaseURL}api/Client/PingTest?AccessCode={{0}}";

        public static System.String ServiceURL_GameVersionID => $"{ServiceBaseURL}api/Client/GameVersionID";

        /// <summary>
        /// Five slots in a fixed order: IsPrintTicket, PrintCancel, PrintClaim, AutoClaim, AutoBet.
        /// string.Format places arguments by index, so their order must match. The query names
        /// PrintCancel and PrintClaim differ from the IsPrintCancel and IsPrintClaim properties on
        /// the login reply.
        /// </summary>
        public static System.String ServiceURL_RetailerSettUpdate => $"{ServiceBaseURL}api/Client/RetailerSettUpdate?IsPrintTicket={{0}}&PrintCancel={{1}}&PrintClaim={{2}}&AutoClaim={{3}}&AutoBet={{4}}";

        /// <summary>
        /// For example, string.Format(url, 55, false) yields
        /// .../TicketClaim?TicketID=55&amp;AutoClaim=False.
        /// </summary>
        public static System.String ServiceURL_TicketClaim => $"{ServiceBaseURL}api/Client/TicketClaim?TicketID={{0}}&AutoClaim={{1}}";

        public static System.String ServiceURL_TicketClaimAll => $"{ServiceBaseURL}api/Client/TicketClaimAll";

        public static System.String ServiceURL_TicketCancel => $"{ServiceBaseURL}api/Client/TicketCancel?TicketID={{0}}";

        public static System.String ServiceURL_ResultList => $"{ServiceBaseURL}api/Client/ResultList?ResultDate={{0}}";

        public static System.String ServiceURL_RetailerVersionIDUpdate => $"{ServiceBaseURL}api/Client/RetailerVersionIDUpdate?VersionID={{0}}";

        public static System.String ServiceURL_RetailerMessageList => $"{ServiceBaseURL}api/Client/RetailerMessageList";

        public static System.String ServiceURL_RetailerMessageCount => $"{ServiceBaseURL}api/Client/RetailerMessageCount";

        public static System.String ServiceURL_RetailerGameList => $"{ServiceBaseURL}api/Client/RetailerGameList";

        public static System.String ServiceURL_DrawTimeList => $"{ServiceBaseURL}api/Client/DrawTimeList";

        public static System.String ServiceURL_TicketPostAdvance => $"{ServiceBaseURL}api/Client/TicketPostAdvance";

        /// <summary>
        /// Like RetailerVersionIDUpdate, this takes a single VersionID slot.
        /// </summary>
        public static System.String ServiceURL_UpdateCheck => $"{ServiceBaseURL}api/Client/UpdateCheck?VersionID={{0}}";

        /// <summary>
        /// Built on DomainBaseURL, not ServiceBaseURL, so GAME_SERVICE_URL does not change it.
        /// </summary>
        public static System.String DownloadURL_APK => $"{DomainBaseURL}download/";

        public static System.String ServiceURL_PointLogList => $"{ServiceBaseURL}api/Client/PointLogList?Date={{0}}";

        public static System.String ServiceURL_SettKeyValList => $"{ServiceBaseURL}api/Client/SettKeyValList";

        public static System.String ServiceURL_TestPrintStatusUpdate => $"{ServiceBaseURL}api/Client/TestPrintStatusUpdate";

        public static System.String ServiceURL_ManualSpin => $"{ServiceBaseURL}api/Client/ManualSpin";

        public static System.String ServiceURL_RetailerTicketInfoByID => $"{ServiceBaseURL}api/Client/RetailerTicketInfoByID?TicketID={{0}}";


    }
}
