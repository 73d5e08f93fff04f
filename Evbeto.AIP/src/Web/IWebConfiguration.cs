/*
 * Holds the web server's authentication and SSL switches.
 */
namespace Evbeto.AIP.Web
{
    public interface IWebConfiguration
    {
        bool AuthEnabled { get; }
        bool SSLEnabled { get; }
    }
}
