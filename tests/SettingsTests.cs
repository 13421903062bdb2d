/*
 * Drives the logged-in game through the settings and password screens with Session.Run command
 * strings, then checks UI text, switch states, saved retailer data, printer output and the
 * Bluetooth adapter. Each test opens its own Session in a using block, logs in first, and reaches
 * settings through GameController100D tool buttons. Several tests go back to login and log in
 * again to show that a change outlived the session.
 */
using AndroidWrapper;
using Player;
using Static;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Maps the ToggleButton.IsOn flag of the named object to ON or OFF so assertions read like
        /// switch labels; the found object must carry a ToggleButton component.
        /// </summary>
        private static string Switch(string name) => Commands.Find(name).GetComponent<ToggleButton>().IsOn ? "ON" : "OFF";

        [Fact]
        public void AutoBetIsSavedHidesTheBetButtonAndPostsAtClosing()
        {
            // Uses interval 40 where the other tests take the default; this test later waits 30
            // and then 50 seconds between steps.
            using var s = new Session(interval: 40);
            s.Login();
            s.Run("call GameController100D.ToolsBtnClick_Settings", "wait 0.1");
            Assert.Equal("ON", Switch("CheckAutoClaim"));
            // Clicking the auto-claim switch and then saving is still expected to leave it reading
            // ON, and the save confirmation appears in the shared message box.
            s.Run("click CheckAutoClaim", "click checkAutoBetLocal", "call GameSett.SaveSettings", "wait 0.1");
            Assert.Equal("ON", Switch("CheckAutoClaim"));
            Assert.Equal("Settings saved.", s.Text("_PopupMessageBox/txtMessage"));

            s.Run("call GameSett.ButtonClick_BackToGame", "wait 0.3");
            // With auto bet saved, the Bet button is expected to be inactive once back in the game
            // scene.
            Assert.False(s.Active("BetButton"));
            // No Bet call follows the typed count of 2 on 05, yet the balance text is expected to
            // read 4996 after the 30 second wait.
            s.Run("type 05/txtCount 2", "wait 30");
            Assert.Equal("4996", s.Text("txtRetailerBalance"));

            s.Run("wait 50", "call GameController100D.BackToLoginScene", "wait 0.2");
            // Logging in again reloads Retailer_Data, so the AutoBet flag checked next must come
            // from the saved settings rather than from the earlier screen state.
            s.Login();
            Assert.True(Static_RuntimeVariable.Retailer_Data.AutoBet);
        }

        [Fact]
        public void ChosenPrinterConnectsAndPrints()
        {
            using var s = new Session();
            s.Login();
            // The search fills the dropdown, which the next assertion expects to hold two
            // printers.
            s.Run("call GameController100D.ToolsBtnClick_Settings", "wait 0.1", "call GameSett.SearchPrinterList");
            Assert.Equal(2, Commands.Find("printerDropdown").GetComponent<TMPro.TMP_Dropdown>().options.Count);
            // Selecting the second printer by its label and saving connects to the address ending
            // in 02, which is checked both in the popup and on TextPrinter.
            s.Run("type printerDropdown Receipt Printer 2", "call GameSett.SavePrinter");
            Assert.Equal("Bluetooth connected", s.Text("_PopupMessageBox/txtMessage"));
            Assert.Equal("00:11:22:33:44:02", TextPrinter.Instance.ConnectedAddress);
            s.Run("call GameSett.TestPrintCheck");
            // The test print is expected to end with the header text followed by a line of dashes
            // around the word cut.
            Assert.Matches("BELVEDEX\\s+-+ cut -+\\s*$", s.Printed);

            s.Run("call GameSett.ButtonClick_BackToGame", "wait 0.3", "type 05/txtCount 1", "call GameController100D.ButtonClick_Bet", "wait 0.1");
            // 100001 is the first ticket of the session, and its print shows the chosen printer
            // stays in use after leaving settings.
            Assert.Contains("Ticket ID#100001", s.Printed);

            // The saved printer is saved again without a search.
            s.Run("call GameController100D.ToolsBtnClick_Settings", "wait 0.1", "call GameSett.SavePrinter");
            Assert.Equal("Bluetooth connected", s.Text("_PopupMessageBox/txtMessage"));
            // The address is kept in ZPlayerPrefs under PrinterAddress, the same key TicketTests
            // sets directly before login.
            Assert.Equal("00:11:22:33:44:02", ZPlayerPrefs.GetString("PrinterAddress"));
        }

        [Fact]
        public void PasswordRulesAndChange()
        {
            using var s = new Session();
            s.Login();
            // The checks run in a fixed order: blank fields first, then mismatched new passwords,
            // then the five character minimum, then the old password.
            s.Run("call GameController100D.ToolsBtnClick_Password", "wait 0.1", "call PasswordChangeScript.ChangePassword");
            Assert.Equal("Password cannot be blank.", s.Text("_PopupMessageBox/txtMessage"));
            s.Run("type txtOldPassword pass1", "type txtNewPassword abcde", "type txtNewPasswordRe abcdf", "call PasswordChangeScript.ChangePassword");
            Assert.Equal("Password not matched.", s.Text("_PopupMessageBox/txtMessage"));
            // abcd has four characters, one short of the minimum, so the length rule fails even
            // though both entries match.
            s.Run("type txtNewPassword abcd", "type txtNewPasswordRe abcd", "call PasswordChangeScript.ChangePassword");
            Assert.Equal("Minimum 5 character required.", s.Text("_PopupMessageBox/txtMessage"));
            s.Run("type txtOldPassword pass9", "type txtNewPassword abcde", "type txtNewPasswordRe abcde", "call PasswordChangeScript.ChangePassword", "wait 0.2");
            // A wrong old password keeps the password scene open; the right one in the next step
            // moves to the game scene and leaves abcde as the password.
            Assert.Equal("scenePassword", Runtime.ActiveScene);
            Assert.Equal("Old password does not match.", s.Text("_PopupMessageBox/txtMessage"));
            s.Run("type txtOldPassword pass1", "call PasswordChangeScript.ChangePassword", "wait 0.2");
            Assert.Equal("sceneGame100D", Runtime.ActiveScene);

            s.Run("call GameController100D.ToolsBtnClick_Settings", "wait 0.1");
            // Settings has its own ChangePassword; pass1 is now rejected because the password
            // scene already changed it to abcde.
            s.Run("type txtOldPassword pass1", "type txtNewPassword fghij", "type txtNewPasswordRe fghij", "call GameSett.ChangePassword", "wait 0.1");
            Assert.Equal("Old password does not match.", s.Text("_PopupMessageBox/txtMessage"));
            s.Run("type txtOldPassword abcde", "call GameSett.ChangePassword", "wait 0.1");
            Assert.Equal("Password changed.", s.Text("_PopupMessageBox/txtMessage"));

            s.Run("call GameSett.ButtonClick_BackToGame", "wait 0.3", "call GameController100D.BackToLoginScene", "wait 0.2");
            // The replaced password abcde no longer logs in; only fghij, set on the settings
            // screen, is accepted.
            s.Run("type TextEmail R001", "type TextPassword abcde", "call LoginScript.LoginValidate", "wait 0.1");
            Assert.Equal("Invalid retailer code or password.", s.Text("PopupDialog/txtMessage"));
            s.Login("R001", "fghij");
        }

        [Fact]
        public void BluetoothSwitchFollowsTheAdapter()
        {
            using var s = new Session();
            s.Login();
            s.Run("call GameController100D.ToolsBtnClick_Settings", "wait 0.2");
            // The switch is expected to open in the adapter's current state, and the first click
            // is expected to turn the adapter off, so the test relies on it starting on.
            Assert.Equal(MonoSingleton<BluetoothWrapper>.Instance.getBlueToothState() ? "ON" : "OFF", Switch("BluetoothToggle"));
            s.Run("click BluetoothToggle");
            Assert.False(MonoSingleton<BluetoothWrapper>.Instance.getBlueToothState());
            Assert.Equal("OFF", Switch("BluetoothToggle"));
            s.Run("click BluetoothToggle");
            Assert.True(MonoSingleton<BluetoothWrapper>.Instance.getBlueToothState());
            Assert.Equal("ON", Switch("BluetoothToggle"));
        }
    }
}
