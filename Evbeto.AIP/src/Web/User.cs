namespace Evbeto.AIP.Web
{
    /// <summary>
    /// A user of a device's web server.
    /// </summary>
    public class User
    {
        public string Name { get; set; }
        public string Password { get; set; }
    }
}
