/*
 * Raised when an expected response header is absent, recording the header name; status stays
 * HttpStatusCode.Unused since only a message reaches the base.
 */
namespace Evbeto.AIP.GateApiClient
{
    public class HeaderNotFoundException: ApiException
    {
        public string Header { get; }

        public HeaderNotFoundException(string header, string message): base(message)
        {
            Header = header;
        }

        public HeaderNotFoundException(string header): base($"Header not found in response: {header}")
        {
            Header = header;
        }
    }
}
