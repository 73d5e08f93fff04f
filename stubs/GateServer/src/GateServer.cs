// STAND-IN: the REST and Server-Sent-Events server of an AIP-GATE device, which can't be had here.
// It serves what the program's Gate client (Evbeto.AIP.GateApiClient) calls, written from that
// client's requests and the replies it expects: state in memory, validation (400), unknown ids (404),
// new ids in the x-aip-id header, Basic authentication when a user is given (401), audio files read
// from a folder laid out as category/folder/file (423 while that folder is missing), and api/sse,
// which stays open and announces scheduled messages as they start, are stopped and finish.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs.Gate
{
    /// <summary>
    /// One simulated AIP-GATE. Listens on http://{address}:{port}/ between Start and Stop.
    /// </summary>
    public partial class GateServer : IDisposable
    {
        public const string IdHeader = "x-aip-id";

        private static readonly JsonSerializerSettings ReadSettings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

        private readonly object _sync = new object();
        private readonly HttpListener _listener = new HttpListener();
        private readonly List<HttpListenerResponse> _streams = new List<HttpListenerResponse>();
        private readonly string _user;
        private readonly string _password;
        private int _nextEventId;

        /// <param name="address">IP address or host name to bind, e.g. 127.0.0.2.</param>
        /// <param name="port">TCP port, 80 for the program's Gate client.</param>
        /// <param name="filesFolder">Audio files, laid out as category/folder/file.</param>
        /// <param name="user">With a user, every request but HEAD api/auth needs Basic user:password.</param>
        public GateServer(string address, int port, string filesFolder, string user = null, string password = null)
        {
            Prefix = $"http://{address}:{port}/";
            Files = new AudioLibrary(filesFolder);
            _user = user;
            _password = password;
            _listener.Prefixes.Add(Prefix);
        }

        public string Prefix { get; }

        public AudioLibrary Files { get; }

        public void Start()
        {
            _listener.Start();
            new Thread(Listen) { IsBackground = true, Name = "GateServer " + Prefix }.Start();
            StartClock();
        }

        public void Stop()
        {
            StopClock();
            lock (_streams)
            {
                foreach (var stream in _streams) { stream.Abort(); }
                _streams.Clear();
            }
            if (_listener.IsListening) { _listener.Stop(); }
            _listener.Close();
        }

        public void Dispose() => Stop();

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var method = request.HttpMethod;
            var path = request.Url.AbsolutePath.Trim('/');
            Reply reply;
            try
            {
                if (path == "api/auth" && method == "HEAD") { reply = new Reply(_user == null ? 404 : 200); }
                else if (!IsAuthorized(request))
                {
                    context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"AIP-GATE\"");
                    reply = Reply.Error(401, "wrong or missing credentials");
                }
                else if (path == "api/sse" && method == "GET") { OpenStream(context.Response); return; }
                else { reply = Route(method, path, ReadBody(request)); }
            }
            catch (GateError error) { reply = Reply.Error(error.Status, error.Message); }
            catch (JsonException error) { reply = Reply.Error(400, error.Message); }
            try { Send(context.Response, reply, method == "HEAD"); }
            catch (Exception) { context.Response.Abort(); }
        }

        private bool IsAuthorized(HttpListenerRequest request)
        {
            if (_user == null) { return true; }
            var expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(_user + ":" + _password));
            return request.Headers["Authorization"] == expected;
        }

        private static JObject ReadBody(HttpListenerRequest request)
        {
            if (!request.HasEntityBody) { return null; }
            string text;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) { text = reader.ReadToEnd(); }
            if (string.IsNullOrWhiteSpace(text)) { return null; }
            return JsonConvert.DeserializeObject<JToken>(text, ReadSettings) as JObject
                ?? throw new GateError(400, "the body must be a JSON object");
        }

        private static void Send(HttpListenerResponse response, Reply reply, bool headOnly)
        {
            response.StatusCode = reply.Status;
            if (reply.Id != null) { response.AddHeader(IdHeader, reply.Id); }
            var body = reply.Body == null || headOnly ? new byte[0] : Encoding.UTF8.GetBytes(reply.Body.ToString(Formatting.None));
            response.ContentType = "application/json";
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }

        private void OpenStream(HttpListenerResponse response)
        {
            response.StatusCode = 200;
            response.ContentType = "text/event-stream";
            response.SendChunked = true;
            response.AddHeader("Cache-Control", "no-cache");
            lock (_streams)
            {
                _streams.Add(response);
                WriteFrames(new[] { response }, "sse", "ready", "");
            }
        }

        /// <summary>
        /// Sends one frame to every open api/sse stream; streams that fail to take it are dropped.
        /// </summary>
        private void Publish(string topic, string name, string data)
        {
            lock (_streams) { WriteFrames(_streams.ToArray(), topic, name, data); }
        }

        private void WriteFrames(IEnumerable<HttpListenerResponse> streams, string topic, string name, string data)
        {
            var json = new JObject { ["topic"] = topic, ["name"] = name, ["data"] = data }.ToString(Formatting.None);
            var frame = Encoding.UTF8.GetBytes($"id: {Interlocked.Increment(ref _nextEventId)}\ndata: {json}\n\n");
            foreach (var stream in streams)
            {
                try
                {
                    stream.OutputStream.Write(frame, 0, frame.Length);
                    stream.OutputStream.Flush();
                }
                catch (Exception)
                {
                    _streams.Remove(stream);
                    stream.Abort();
                }
            }
        }

        private class Reply
        {
            public Reply(int status, JToken body = null, string id = null)
            {
                Status = status;
                Body = body;
                Id = id;
            }

            public int Status { get; }
            public JToken Body { get; }
            public string Id { get; }

            public static Reply Error(int status, string message) => new Reply(status, new JObject { ["error"] = message });

            public static Reply Paged(IEnumerable<JToken> results) => new Reply(200, new JObject { ["results"] = new JArray(results.Select(r => r.DeepClone())) });
        }
    }

    /// <summary>
    /// A failed request: the HTTP status it answers and the reason sent in the body.
    /// </summary>
    public class GateError : Exception
    {
        public GateError(int status, string message) : base(message)
        {
            Status = status;
        }

        public int Status { get; }
    }
}
