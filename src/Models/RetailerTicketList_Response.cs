/*
 * Response listing a retailer's tickets. Each entry has ticket and game IDs, decimal sale, claim
 * and win points, result and jackpot text, ticket and draw times, and the game name.
 */
using System;
using System.Collections.Generic;

namespace Models
{
    public class RetailerTicketList_Response : ResponseBase
    {
        public List<RetailerTicketList> datalist { get; set; }
        public class RetailerTicketList
        {
            public int TicketID { get; set; }
            public Int32 GameID { get; set; }
            public decimal SalePoint { get; set; }
            public decimal ClaimPoint { get; set; }
            public decimal WinPoint { get; set; }
            public string Result { get; set; }
            public string JackpotMultiply { get; set; }
            public System.DateTime TicketTime { get; set; }
            public System.DateTime DrawTime { get; set; }
            public string GameName { get; set; }
        }
    }
}
