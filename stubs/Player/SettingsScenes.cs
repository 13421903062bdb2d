// Stand-in for the settings screens: sceneSettings (GameSett with its switches, password fields, printer
// choice and the Bluetooth switch) and scenePassword (PasswordChangeScript).
using TMPro;
using UnityEngine;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        private static void Settings()
        {
            var canvas = Go("Canvas");
            var settings = Add<GameSett>("GameSett", canvas);
            Set(settings, "_PopupMessageBox", Popup("_PopupMessageBox", canvas));
            ErrorMessageBox errorBox = null;
            errorBox = ErrorBox("_ErrorDialog", canvas, _ => errorBox.CloseError());
            Set(settings, "_ErrorDialog", errorBox);
            foreach (var name in new[] { "CheckPrintTicket", "CheckPrintCancel", "CheckPrintClaim", "CheckAutoClaim", "CheckSoundUI", "CheckSoundFX", "checkAutoBet", "checkAutoBetLocal" })
            {
                Set(settings, name, Add<ToggleButton>(name, canvas));
            }
            foreach (var name in new[] { "txtOldPassword", "txtNewPassword", "txtNewPasswordRe" })
            {
                Set(settings, name, Add<TMP_InputField>(name, canvas));
            }
            Set(settings, "printerDropdown", Add<TMP_Dropdown>("printerDropdown", canvas));
            Add<BluetoothToggle>("BluetoothToggle", canvas);

            Button("btnSave", canvas, settings.SaveSettings, "Save");
            Button("btnChangePassword", canvas, settings.ChangePassword, "Change password");
            Button("btnSearchPrinter", canvas, settings.SearchPrinterList, "Search printer");
            Button("btnSavePrinter", canvas, settings.SavePrinter, "Save printer");
            Button("btnTestPrint", canvas, settings.TestPrintCheck, "Test print");
            Button("btnClose", canvas, settings.CloseSettings, "Close");
            Button("btnBack", canvas, settings.ButtonClick_BackToGame, "Back");
        }

        private static void Password()
        {
            var canvas = Go("Canvas");
            var page = Add<PasswordChangeScript>("PasswordChangeScript", canvas);
            page._PopupMessageBox = Popup("_PopupMessageBox", canvas);
            page._ErrorDialog = ErrorBox("_ErrorDialog", canvas, _ => page._ErrorDialog.CloseError());
            foreach (var name in new[] { "txtOldPassword", "txtNewPassword", "txtNewPasswordRe" })
            {
                Set(page, name, Input(name, canvas));
            }
            Button("btnChangePassword", canvas, page.ChangePassword, "Change password");
            Button("btnBack", canvas, page.ButtonClickClose_BackToGame, "Back");
        }
    }
}
