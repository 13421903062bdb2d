/*
 * Reply to a ticket post: the ticket ID or a list of ticket IDs, the updated balance, current and
 * ticket times, the game ID, and a list of integer game IDs.
 */
using System;
using System.Collections.Generic;

namespace Models
{
    public class TicketPost_Response : ResponseBase
    {
        public int TicketID { get; set; }
        public decimal Balance { get; set; }
        public DateTime CurrentTime { get; set; }
        public DateTime TicketTime { get; set; }
        public Int32 GameID { get; set; }
        public List<GameIDList> GameIDLists { get; set; }
        public List<int> TicketIDList { get; set; }


        public class GameIDList
        {
            public Int32 IntegerID { get; set; }
        }
    }
}
