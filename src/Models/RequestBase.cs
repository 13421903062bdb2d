/*
 * Base request holding an access code and an auth token that each derived request inherits.
 */
namespace Models
{
    public class RequestBase
    {
        public string AccessCode { get; set; }

        public string AuthToken { get; set; }
    }
}
