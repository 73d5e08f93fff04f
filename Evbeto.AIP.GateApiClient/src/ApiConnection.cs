/*
 * Turns an injected HTTP client and JSON serializer into typed REST calls against one host. Each
 * verb method builds a JSON request rooted at the host's base address. The authenticator attaches
 * credentials, the client sends the request, and error status codes become exceptions before any
 * body is deserialized. A 401 makes the authenticator invalidate its credentials, and then the
 * same exception is rethrown. The event-stream call runs the same authentication and error checks
 * but returns the raw response stream instead of a parsed body.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using Evbeto.AIP.GateApiClient.Helpers;
using Evbeto.AIP.GateApiClient.Internal;

namespace Evbeto.AIP.GateApiClient
{
    public class ApiConnection : IApiConnection
    {
        private readonly IHttpClient _client;
        private readonly IJsonSerializer _serializer;
        private readonly Authenticator _authenticator;

        public ApiConnection(Uri hostAddress)
            : this(hostAddress, Credentials.Anonymous)
        {
        }

        public ApiConnection(Uri hostAddress, Credentials credentials)
            : this(hostAddress, credentials, new Internal.HttpClient(), new SimpleJsonSerializer())
        {
        }

        public ApiConnection(Uri hostAddress, ICredentialsProvider credentialsProvider)
            : this(hostAddress, credentialsProvider, new Internal.HttpClient(), new SimpleJsonSerializer())
        {
        }

        public ApiConnection(Uri hostAddress, IHttpClient client, IJsonSerializer serializer)
            : this(hostAddress, Credentials.Anonymous, client, serializer)
        {
        }

        public ApiConnection(Uri hostAddress, Credentials credentials, IHttpClient client, IJsonSerializer serializer)
            : this(hostAddress, new InMemoryCredentialsProvider(credentials), client, serializer)
        {
        }

        /// <summary>
        /// Every other constructor ends up here: a bare Credentials value is wrapped in an
        /// InMemoryCredentialsProvider, and the defaults are Internal.HttpClient and
        /// SimpleJsonSerializer.
        /// </summary>
        public ApiConnection(Uri hostAddress, ICredentialsProvider credentialsProvider, 
            IHttpClient client, IJsonSerializer serializer)
        {
            Ensure.ArgumentNotNull(hostAddress, "hostAddress");
            Ensure.ArgumentNotNull(credentialsProvider, "credentialsProvider");
            Ensure.ArgumentNotNull(client, "client");
            Ensure.ArgumentNotNull(serializer, "serializer");

            _client = client;
            _serializer = serializer;
            _authenticator = new Authenticator(credentialsProvider);

            BaseAddress = new Uri(hostAddress, "/");
        }

        public IApiConnection Clone()
        {
            // The copy shares the credentials provider and serializer but gets a cloned HTTP
            // client and a new Authenticator over the same provider.
            return new ApiConnection(BaseAddress, _authenticator.CredentialsProvider, _client.Clone(), _serializer);
        }

        /// <summary>
        /// Base address of the API instance this
        /// client should connect to.
        /// </summary>
        public Uri BaseAddress { get; private set; }

        public string Address
        {
            get { return BaseAddress.Host; }
        }

        public int Port
        {
            get { return BaseAddress.Port; }
        }

        public ICredentialsProvider CredentialsProvider
        {
            get { return _authenticator.CredentialsProvider; }
        }

        public async Task<T> Get<T>(Uri url)
        {
            var request = CreateBaseRequest(HttpMethod.Get, url);
            var response = await RunRequest(request).ConfigureAwait(false);

            // Reached only after RunRequest has thrown for every mapped status and every status of
            // 400 or above, so error bodies are never deserialized as T.
            var result = _serializer.Deserialize<T>(response.Body);

            return result;
        }

        public async Task<Stream> GetServerEventStream(Uri url)
        {
            var request = CreateBaseRequest(HttpMethod.Get, url);

            // This request is authenticated directly rather than through RunRequest, so a 401 here
            // throws AuthorizationException without invalidating credentials.
            request.Headers.Add("Accept", "text/event-stream");
            await _authenticator.Apply(request).ConfigureAwait(false);

            var response = await _client.GetStream(request).ConfigureAwait(false);
            HandleErrors(response);

            var responseStream = response.ContentStream;
            return responseStream;
        }

        private Request CreateBaseRequest(HttpMethod method, Uri endpoint, object body = null)
        {
            // Without a body the request still declares application/json and carries an empty
            // string.
            var bodyJson = body != null ? _serializer.Serialize(body) : "";

            return new Request
            {
                Method = method,
                BaseAddress = BaseAddress,
                ContentType = "application/json",
                Endpoint = endpoint,
                Body = bodyJson
            };
        }

        public async Task<string> PostForHeader(Uri url, object body, string header)
        {
            var response = await RunPostRequest(url, body).ConfigureAwait(false);

            var headers = response.Headers;
            // A missing header throws HeaderNotFoundException rather than returning null.
            if (!headers.ContainsKey(header)) { throw new HeaderNotFoundException(header); }

            return headers[header];
        }

        public async Task<T> Post<T>(Uri url, object body)
        {
            var response = await RunPostRequest(url, body).ConfigureAwait(false);

            var result = _serializer.Deserialize<T>(response.Body);

            return result;
        }

        private async Task<IResponse> RunPostRequest(Uri url, object body)
        {
            var request = CreateBaseRequest(HttpMethod.Post, url, body);

            return await RunRequest(request).ConfigureAwait(false);
        }

        public async Task Delete(Uri url)
        {
            var request = CreateBaseRequest(HttpMethod.Delete, url);

            await RunRequest(request).ConfigureAwait(false);
        }

        public async Task Put(Uri url, object body)
        {
            var request = CreateBaseRequest(HttpMethod.Put, url, body);

            await RunRequest(request).ConfigureAwait(false);
        }
        
        public async Task Head(Uri url)
        {
            var request = CreateBaseRequest(HttpMethod.Head, url);

            await RunRequest(request).ConfigureAwait(false);
        }

        /// <summary>
        /// Codes listed here get dedicated exceptions. Any other code from 400 upward falls through
        /// to a generic ApiException in HandleErrors.
        /// </summary>
        private static readonly Dictionary<HttpStatusCode, Func<IResponse, Exception>> _httpExceptionsMap = new Dictionary<HttpStatusCode, Func<IResponse, Exception>>
        {
            {HttpStatusCode.NotFound, response => new ResourceNotFoundException(response)}, //404
            {HttpStatusCode.BadRequest, response => new BadRequestException(response)}, //400
            {HttpStatusCode.Unauthorized, _ => new AuthorizationException()}, //401
            {(HttpStatusCode) 423, _ => new ResourceLockedException()} //423
        };

        public async Task<IResponse> RunRequest(Request request)
        {
            // Credentials are applied outside the try, so a failure inside the authenticator
            // propagates without invalidation.
            await _authenticator.Apply(request).ConfigureAwait(false);

            try
            {
                var response = await _client.Send(request).ConfigureAwait(false);
                HandleErrors(response);
                return response;
            }
            catch (AuthorizationException originalException)
            {
                // Only AuthorizationException, which HandleErrors raises for a 401, triggers
                // invalidation. ExceptionDispatchInfo then rethrows it with its original stack
                // trace.
                await _authenticator.InvalidateCredentials();
                ExceptionDispatchInfo.Capture(originalException).Throw();
                // Never reached, because Throw always throws. It only gives the method a return on
                // this path.
                return null;
            }
        }

        private static void HandleErrors(IResponseStream response)
        {
            // The stream response is adapted into a Response with an empty body so that one status
            // mapping serves both paths. A 404 or 400 exception built from it therefore carries no
            // body text.
            HandleErrors(new Response
            {
                Body = "",
                ContentType = response.ContentType,
                Headers = response.Headers,
                StatusCode = response.StatusCode,
            });
        }

        private static void HandleErrors(IResponse response)
        {
            if (_httpExceptionsMap.TryGetValue(response.StatusCode, out var ex))
            {
                throw ex(response);
            }

            // For example, 409 is not in the map, so it reaches here and raises ApiException(409).
            // A 302 or 204 passes through with no exception.
            if ((int)response.StatusCode >= 400)
            {
                throw new ApiException(response.StatusCode);
            }
        }
    }
}
