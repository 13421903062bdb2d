/*
 * Login reply with the retailer's account details, balance and maximum balance, print and claim
 * preferences, display and auto-bet flags, and an AuthToken. Static_RuntimeVariable.Retailer_Data
 * keeps it, and Retailer_Data_clear swaps in an empty instance rather than null.
 */
using System;

namespace Models
{
    public class RetailerLogin_Response : ResponseBase
    {

        #region Properties

        public string Code { get; set; }

        public short StockistID { get; set; }

        public string Pass { get; set; }

        public string UserName { get; set; }

        public string SystemID { get; set; }

        public DateTime DnT { get; set; }

        public bool IsActive { get; set; }

        public decimal MaxBalance { get; set; }

        public decimal Balance { get; set; }

        public bool IsPrintTicket { get; set; }

        public bool IsPrintCancel { get; set; }

        public bool IsPrintClaim { get; set; }

        public bool AutoClaim { get; set; }

        public bool ShowJackpot { get; set; }

        public string AuthToken { get; set; }

        public bool ShowAllDraw { get; set; }

        public bool AutoBet { get; set; }

        #endregion

    }



}
