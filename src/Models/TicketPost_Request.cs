/*
 * Request to post a ticket. It carries the game ID or a list of game draws with their draw times,
 * the retailer and game type, the total amount and an auto-claim flag. Its detail lines each name
 * an item with point, quantity and chance ID.
 */
using System;
using System.Collections.Generic;

namespace Models
{
    public class TicketPost_Request : RequestBase
    {
        public Int32 GameID { get; set; }
        public List<GameIDList> GameIDLists { get; set; }
        public int RetailerID { get; set; }
        public int GameTypeID { get; set; }
        public double TotalAmount { get; set; }
        public List<TicketDetails> Details { get; set; }
        public bool AutoClaim { get; set; }
        public class TicketDetails
        {
            public string Item { get; set; }
            public decimal Point { get; set; }
            public decimal Qnty { get; set; }
            public int ChanceID { get; set; }
        }
        public class GameIDList
        {
            public int ID { get; set; }
            public DateTime DrawTime { get; set; }
        }

    }
}
