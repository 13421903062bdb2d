/*
 * Response listing retailer messages, each with its text, timestamp DnT and flags for unread and
 * broadcast.
 */
using System;
using System.Collections.Generic;

namespace Models
{
    public class RetailerMessage_Response : ResponseBase
    {
        public List<RetailerMessage> datalist { get; set; }

        public class RetailerMessage
        {
            public string Message { get; set; }

            public bool IsUnread { get; set; }

            public DateTime DnT { get; set; }

            public bool ISBroadCast { get; set; }
        }
    }
}
