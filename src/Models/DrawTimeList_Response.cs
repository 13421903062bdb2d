/*
 * Response carrying a list of draw times, each tagged with its game, game type and draw name, plus
 * a writable selection flag.
 */
using System;
using System.Collections.Generic;

namespace Models
{
    public class DrawTimeList_Response : ResponseBase
    {
        public List<DrawTimeList> Datalist { get; set; }

        public class DrawTimeList
        {
            public int GameID { get; set; }

            public int GameTypeID { get; set; }

            public DateTime DrawTime { get; set; }

            public bool IsSelected { get; set; }

            public string DrawName { get; set; }
        }
    }
}
