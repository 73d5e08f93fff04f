/*
 * Error for a rejected request that keeps the whole response, takes its status code and, by
 * default, puts its body in the message.
 */
namespace Evbeto.AIP.GateApiClient
{
    public class BadRequestException: ApiException
    {
        public IResponse Response { get; private set; }

        public BadRequestException(IResponse response): this(response, $"Bad request: {response.Body}") { }

        public BadRequestException(IResponse response, string message): base(response.StatusCode, message)
        {
            Response = response;
        }
    }
}
