/*
 * Request that adds game, retailer and game-type IDs and an all-draw flag to the base credentials.
 */
namespace Models
{
    public class Common_Request : RequestBase
    {
        public int GameID { get; set; }
        public int RetailerID { get; set; }
        public int GameTypeID { get; set; }
        public bool ShowAllDraw { get; set; }

    }
}
