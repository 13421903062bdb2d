/*
 * Holds the app's global constants in two static classes. The first has brand and file names that
 * can be reassigned at runtime. The second has fixed values: the version number, scene names,
 * user-facing error and message strings, and storage key names. Two lookup methods turn a numeric
 * game type ID into its scene name or its GameType value, and gameSelection uses both when it
 * jumps to the first game a retailer may play.
 */
using UnityEngine;

namespace Static
{
    /// <summary>
    /// Brand-specific names are kept as settable properties, so any code can replace them at
    /// runtime; the defaults below apply until that happens.
    /// </summary>
    public static class Static_BrandVariable
    {
        public static string BrandName { get; set; } = "BELVEDEX";
        public static string ApkName { get; set; } = "belvedex.apk";
        public static string InstallerName { get; set; } = "belvedex.msi";
        public static string UpdaterName { get; set; } = "updater.exe";
        public static string PrintLogoLocation { get; set; } = "";
    }


    public static class Static_FixedVariable
    {
        /// <summary>
        /// Version number built into this client; unlike the get-only properties further down, it
        /// and the two below can be reassigned at runtime.
        /// </summary>
        public static int AppVersionID { get; set; } = 34;
        /// <summary>
        /// Has no initializer, so it reads 0 until some code stores a value in it.
        /// </summary>
        public static int AppVersionIDServer { get; set; }
        public static bool AppVersionForceRequired { get; set; } = false;

        #region SceneNames
        /// <summary>
        /// Scene names are passed straight to SceneManager.LoadScene, so each must match a scene
        /// name in the build settings exactly.
        /// </summary>
        public static string SceneName_Home { get; } = "sceneHome";
        public static string SceneName_Login { get; } = "sceneLogin";
        public static string SceneName_GameSelection { get; } = "sceneGameSelection";

        /// <summary>
        /// The four game scenes; SceneNameByGameTypeID and gameSelection.onGameLinkClick both map
        /// game types onto these, so adding a game needs an entry in each switch.
        /// </summary>
        public static string SceneName_GM_9 { get; } = "sceneGame1D";
        public static string SceneName_GM_DC { get; } = "sceneGame2D";
        public static string SceneName_GM_220 { get; } = "sceneGame220";
        public static string SceneName_GM_100D { get; } = "sceneGame100D";

        public static string SceneName_ErrorDialog { get; } = "sceneErrorDialog";
        public static string SceneName_TicketDetails { get; } = "sceneTicketDetailsNew";
        public static string SceneName_Settings { get; } = "sceneSettings";
        public static string SceneName_LogReport { get; } = "sceneLogData";
        public static string scene_Password { get; } = "scenePassword";
        public static string scene_Reports { get; } = "sceneReport";
        public static string scene_Results { get; } = "sceneResult";
        public static string scene_History { get; } = "sceneGameHistory";

        public static string SceneName_Updater { get; } = "sceneUpdater";

        /// <summary>
        /// Compares the ID with each GameType member cast to int, e.g. (int)GameType.G220 returns
        /// SceneName_GM_220. An ID outside the four cases returns an empty string rather than
        /// throwing, so callers should pass only known IDs or check the result.
        /// </summary>
        public static string SceneNameByGameTypeID(int GameTypeID)
        {
            switch (GameTypeID)
            {
                case (int)GameType.Spin_to_Win:
                    return SceneName_GM_9;

                case (int)GameType.Andar_Bahar:
                    return SceneName_GM_DC;

                case (int)GameType.G220:
                    return SceneName_GM_220;

                case (int)GameType.G100D:
                    return SceneName_GM_100D;

                default:
                    return "";
            }
        }
        /// <summary>
        /// Uses the same cases as SceneNameByGameTypeID, but any unknown ID falls back to
        /// GameType.G100D, so for such IDs the two methods disagree: one gives an empty scene name,
        /// the other a real game type.
        /// </summary>
        public static GameType GameTypeByGameTypeID(int GameTypeID)
        {
            switch (GameTypeID)
            {
                case (int)GameType.Spin_to_Win:
                    return GameType.Spin_to_Win;

                case (int)GameType.Andar_Bahar:
                    return GameType.Andar_Bahar;

                case (int)GameType.G220:
                    return GameType.G220;

                case (int)GameType.G100D:
                    return GameType.G100D;

                default:
                    return GameType.G100D;
            }
        }
        #endregion

        #region Errors
        /// <summary>
        /// Short error texts; gameSelection passes Error_Code_NetworkIssue as the first argument of
        /// ErrorMessageBox.ShowError, and in Awake as the second one too.
        /// </summary>
        public static string Error_Code_NetworkIssue { get; } = "Network issue.";
        public static string Error_Code_LoginProblem { get; } = "Login error.";
        public static string Error_Code_InvalidCredential { get; } = "Invalid credential.";
        public static string Error_Code_ServerDisconnected { get; } = "Failed to connect to server.";
        public static string Error_Code_ServerError { get; } = "Server not responding.";
        public static string Error_Code_UnableToGetDrawDetails { get; } = "Failed to collect draw details.";
        public static string Error_Code_InternalSystemError { get; } = "Internal system error.";
        public static string Error_Code_System_Bug { get; } = "An unknown error has occurred. Please contact Administrator.";
        public static string Error_Code_RequiredInput { get; } = "Required field.";
        public static string Error_Code_UpdaterMissing { get; } = "Update system missing.";

        #endregion

        #region Messages

        /// <summary>
        /// User-facing status texts, read-only and fixed when the type is initialized.
        /// </summary>
        public static string Message_NewVersion { get; } = "New version available.";
        public static string Message_BetTimeOver { get; } = "Time over. Wait for next draw.";
        public static string Message_TicketPostSucceeded { get; } = "Bet accepted.#";
        public static string Message_TicketPostError { get; } = "Failed to post bet details.";
        public static string Message_PlaceYourBetPlz { get; } = "Place your bets please.";
        public static string Message_NoMoreBet { get; } = "Draw closed.";
        public static string Message_LastChance { get; } = "Last chance.";
        public static string Message_BoardCleared { get; } = "Cleared.";
        public static string Message_BoardMultiplied { get; } = "Multiplied.";
        public static string Message_BoardRepeated { get; } = "Repeated.";
        public static string Message_PleaseWait { get; } = "Please wait...";
        public static string Message_Saved { get; } = "Successfully saved.";
        public static string Message_LimitExceeded { get; } = "Max Limit exceeded.";
        public static string Message_ClaimSucceeded { get; } = "Claim Succedded.";
        public static string Message_ClaimNotFound { get; } = "No claim found.";
        public static string Message_TicketClaimError { get; } = "Claim not succedded.";
        public static string Message_CancelSucceeded { get; } = "Successfuly cancelled.";
        public static string Message_CancelNotAllowed { get; } = "Draw over.";
        public static string Message_TicketCancelError { get; } = "Error on ticket cancellation.";
        public static string Message_TicketDetailsError { get; } = "Failed to collect ticket details.";
        public static string Message_TicketDataLoad { get; } = "Failed to fetch ticket list.";
        public static string Message_PasswordBlank { get; } = "Password cannot be blank.";
        public static string Message_PasswordNotMatch { get; } = "Password not matched.";
        public static string Message_PasswordMinRequire { get; } = "Minimum 5 character required.";
        public static string Message_UnableToCollectReport { get; } = "Failed to show retailer report.";
        /// <summary>
        /// Starts with a space, so it reads correctly when appended after another sentence.
        /// </summary>
        public static string Message_UpdateToContinue { get; } = " Update the game to continue.";
        public static string Message_DownloadCompleted { get; } = "Download completed. Installing application.";
        /// <summary>
        /// The Key_ and key_ entries are storage key names, not display text; renaming any of them
        /// would stop later reads from finding values saved under the old name.
        /// </summary>
        public static string Key_UserName { get; } = "UsernameSecured";
        public static string Key_Password { get; } = "PasswordSecured";
        public static string key_PrinterAddress { get; } = "PrinterAddress";
        public static string key_PrinterName { get; } = "PrinterName";
        /// <summary>
        /// gameSelection.RefreshFavList reads the value stored under this key through ZPlayerPrefs
        /// as comma-separated integer game IDs, such as 3,5.
        /// </summary>
        public static string key_FavList { get; } = "favGameList";
        public static string key_TicketViewPrefab { get; } = "TicketViewPrefab";
        public static string Key_SystemID { get; } = "Key_SystemID";
        public static string Message_PointLogLoad { get; } = "Failed to fetch point log data.";
        public static string Message_PrinterNotSelected { get; } = "Printer not selected.";
        public static string Message_BluetoothNotReady { get; } = "Bluetooth not read.";
        public static string Message_LimitLow { get; } = "Min 10 Qnty required each.";
        public static string Message_LowBalance { get; } = "Retailer limit point low.";
        public static string Message_InputBarcode { get; } = "Enter barcode.";
        public static string Message_Removed { get; } = "Successfully removed.";
        public static string Message_BetInProgress { get; } = "Previous bet not completed yet.";
        public static string Message_BalanceUpdated { get; } = "Retailer balance changed.";
        public static string Message_SingleItemAllowed { get; } = "Only 1 item allowed for bet.";
        public static string Message_Minimum10Pnt { get; } = "Cannot bet below 10 points.";
        #endregion

    }
}
