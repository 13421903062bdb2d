/*
 * Response describing one game's current draw: game name and type, server time, the draw time and
 * name, and earlier results reusing the RecentResultList row type.
 */
using System;
using System.Collections.Generic;

namespace Models
{ 
    public class GetGameDetails_Response : ResponseBase
    {
        public int GameTypeID { get; set; }

        public short TimeSpan { get; set; }

        public string GameName { get; set; }

        public DateTime CurrentTime { get; set; }

        public DateTime DrawTime { get; set; }

        public string DrawName { get; set; }

        public int GameID { get; set; }
        public List<GetRecentResult_Response.RecentResultList> OldResultList { get; set; }
    }
}
