/*
 * Result of claiming a ticket: retailer, new balance, claim and cancel flags, game ID, play and
 * claim amounts, and ticket ID, with draw, cancel and claim times carried as strings.
 */
using System;

namespace Models
{
    public class TicketClaim_Response : ResponseBase
    {
        public short RetailerID { get; set; }
        public decimal Balance { get; set; }
        public bool IsClaimed { get; set; }
        public Int32 GameID { get; set; }
        public decimal PlayAmt { get; set; }
        public decimal ClaimAmt { get; set; }
        public string DrawTime { get; set; }
        public string DrawName { get; set; }
        public bool IsCancelled { get; set; }
        public string CancelTime { get; set; }
        public string ClaimTime { get; set; }
        public int TicketID { get; set; }
    }
}
