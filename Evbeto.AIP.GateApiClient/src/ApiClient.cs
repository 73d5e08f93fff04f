/*
 * Base class that stores the connection its derived API clients send requests through.
 */
namespace Evbeto.AIP.GateApiClient
{
    public abstract class ApiClient
    {
        public readonly IApiConnection Connection;

        public ApiClient(IApiConnection connection)
        {
            Connection = connection;
        }
    }
}
