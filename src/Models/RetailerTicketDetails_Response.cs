/*
 * Response carrying a ticket's detail lines, each an item with its point value, quantity and play
 * type.
 */
using System.Collections.Generic;

namespace Models
{
    public class RetailerTicketDetails_Response : ResponseBase
    {
        public List<RetailerTicketDetails> datalist { get; set; }
        public class RetailerTicketDetails
        {
            public string Item { get; set; }
            public double Point { get; set; }
            public double Qnty { get; set; }
            public string PlayType { get; set; }
        }

    }
}
