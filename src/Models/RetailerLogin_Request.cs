/*
 * Login request with the retailer code and password plus device, system, network and location
 * details. PlatformID is a byte, so its range is 0 to 255.
 */
namespace Models
{
    public class RetailerLogin_Request : RequestBase
    {
        public string Code { get; set; }

        public string Password { get; set; }

        public string DeviceID { get; set; }

        public string IPAddr { get; set; }

        public string SystemID { get; set; }

        public byte PlatformID { get; set; }

        public string City { get; set; }

        public string Country { get; set; }

        public string ISP { get; set; }

        public string Region { get; set; }
    }
}
