/*
 * Response for a manual spin: the ticket ID and time, a decimal balance, server time, game, result
 * text, jackpot multiplier as text and winnings.
 */
using System;

namespace Models
{
    public class ManualSpin_Response : ResponseBase
    {
        #region Properties

        public int TicketID { get; set; }

        public decimal Balance { get; set; }

        public DateTime CurrentTime { get; set; }

        public DateTime TicketTime { get; set; }

        public int GameID { get; set; }

        public string Result { get; set; }

        public string JackpotMultiply { get; set; }

        public double WinPoint { get; set; }

        #endregion
    }
}
