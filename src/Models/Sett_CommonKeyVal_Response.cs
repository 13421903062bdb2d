/*
 * Response holding settings as a list of key and value pairs, both kept as plain strings.
 */
using System.Collections.Generic;

namespace Models
{
    public class Sett_CommonKeyVal_Response : ResponseBase
    {
        public List<Sett_CommonKeyVal> datalist { get; set; }
        public class Sett_CommonKeyVal
        {
            public string SettKey { get; set; }
            public string SettValue { get; set; }
        }
    }
}
