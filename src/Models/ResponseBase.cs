/*
 * Base of every response type here: a message and status flag, plus common fields for active
 * state, scroll, flash and broadcast messages, an ID, a decimal balance and a message count.
 */
namespace Models
{
    public class ResponseBase
    {
        public string Message { get; set; }

        public bool Status { get; set; }

        public bool Common_Active { get; set; }

        public string Common_ScrollMsg { get; set; }

        public string Common_FlashMsg { get; set; }

        public string Common_BroadcastMsg { get; set; }
        public int ID { get; set; }
        public decimal Common_Balance { get; set; }
        public int Common_MessageCount { get; set; }
    }
}
