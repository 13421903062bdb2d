/*
 * Claims, cancels and reprints a ticket bought by R002 on a whole series, reaching the claim
 * window by a typed number, by scanner-style input and by a decode file. WinningTicket is the
 * shared setup: one 100-unit bet that the next draw pays once.
 */
using System.IO;
using System.Text.RegularExpressions;
using QRCode;
using Xunit;

namespace Tests
{
    public class ClaimTests
    {
        /// <summary>R002 claims by hand: a bet on the whole series 00 wins once.</summary>
        private static Session WinningTicket()
        {
            // Each caller disposes the returned Session through its using.
            var s = new Session(interval: 40);
            ZPlayerPrefs.SetString("PrinterAddress", "00:11:22:33:44:01");
            s.Login("R002", "pass2");
            s.Run("type txtRandom 100", "click btnRandom", "call GameController100D.ButtonClick_Bet", "wait 0.1");
            return s;
        }

        [Fact]
        public void ClaimByTypedNumberCreditsAndPrints()
        {
            using var s = WinningTicket();
            s.Run("type _txtTicketNo 100001", "call GameController100D.ToolsBtnClick_Claim", "wait 0.1");
            Assert.Equal("Result not declared yet.", s.Text("ClaimPopup/txtMessage"));

            // R002 starts at 3000, the balance the cancel test refunds to, pays 200 for the bet
            // and gains 180 on the claim: 2980.
            s.Run("wait 75", "type _txtTicketNo 100001", "call GameController100D.ToolsBtnClick_Claim", "wait 0.1");
            Assert.Equal("Claimed 180 points.", s.Text("ClaimPopup/txtMessage"));
            Assert.Equal("2980", s.Text("txtRetailerBalance"));
            Assert.Contains("100001", Regex.Match(s.Printed, "CLAIM[\\s\\S]*").Value);

            // The claim window checks the same ticket and reports the earlier claim, and an empty
            // field gets its own message.
            s.Run("type _BarcodeField 100001", "call ClaimWindow.ClaimProcess", "wait 0.1");
            Assert.Equal("Ticket already claimed.", s.Text("ClaimPopup/txtMessage"));
            s.Run("type _BarcodeField ", "call ClaimWindow.ClaimProcess");
            Assert.Equal("Enter barcode.", s.Text("ClaimPopup/txtMessage"));
        }

        [Fact]
        public void ScannerAndCameraFillTheClaimWindow()
        {
            using var s = WinningTicket();
            // Input wrapped in B…B is taken as a scanned code, so the claim window opens holding
            // the inner number.
            s.Run("type _txtTicketNo B100001B");
            Assert.True(s.Active("ClaimWindow"));
            Assert.Equal("100001", s.Text("_BarcodeField"));

            s.Run("click CloseButton");
            // The camera path is driven by writing the decoded text to the file the decoder reads.
            File.WriteAllText(QRCodeDecodeController.FilePath, "100001");
            s.Run("call GameController100D.ToolsBtnClick_Claim", "wait 0.2");
            Assert.Equal("100001", s.Text("_BarcodeField"));
        }

        [Fact]
        public void CancelRefundsBeforeTheDrawOnly()
        {
            using var s = WinningTicket();
            s.Run("type _txtTicketNo 100001", "call GameController100D.ToolsBtnClick_Cancel", "wait 0.1");
            Assert.Equal("Ticket cancelled, 200 points refunded.", s.Text("ClaimPopup/txtMessage"));
            Assert.Equal("3000", s.Text("txtRetailerBalance"));
            Assert.Contains("CANCEL", s.Printed.ToUpper());

            // A second ticket, 100002, is bought and its draw is allowed to pass, so cancelling it
            // is refused.
            s.Run("click CloseButton", "type 05/txtCount 1", "call GameController100D.ButtonClick_Bet", "wait 75");
            s.Run("type _txtTicketNo 100002", "call GameController100D.ToolsBtnClick_Cancel", "wait 0.1");
            Assert.Equal("Draw over.", s.Text("ClaimPopup/txtMessage"));
        }

        [Fact]
        public void ReprintPrintsTheLastTicketAsDuplicate()
        {
            using var s = WinningTicket();
            s.Run("call GameController100D.ReprintLastTicket", "wait 0.2");
            var copies = Regex.Matches(s.Printed, "Ticket ID#100001");
            Assert.Equal(2, copies.Count);
            // The second copy, found from its match index, carries the duplicate marker.
            Assert.Contains("**Duplicate**", s.Printed.Substring(copies[1].Index));
        }
    }
}
