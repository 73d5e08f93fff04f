/*
 * Signals a busy or not-ready resource with only a message, so StatusCode remains
 * HttpStatusCode.Unused.
 */
namespace Evbeto.AIP.GateApiClient
{
    public class ResourceLockedException: ApiException
    {
        public ResourceLockedException(): this("The requested resources is busy and/or not ready yet.") { }

        public ResourceLockedException(string message) : base(message)
        {
        }
    }
}
