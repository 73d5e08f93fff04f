/*
 * Two settable switches, for login checks and for SSL, of the web setup.
 */
namespace Evbeto.AIP.Web
{
    public class WebConfiguration : IWebConfiguration
    {
        public bool AuthEnabled { get; set; }
        public bool SSLEnabled { get; set; }
    }
}
