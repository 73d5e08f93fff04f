namespace Evbeto.AIP.Sip
{
    /// <summary>
    /// A SIP account (user and password) on a device's SIP server.
    /// </summary>
    public class Extension
    {
        public string User { get; set; }
        public string Password { get; set; }
    }
}
