/*
 * Adapts System.Net.Http.HttpClient to the IRequest and IResponse model. Send and GetStream both
 * resolve Endpoint against BaseAddress, copy the headers, attach a string body, and turn an
 * HttpRequestException into NoApiResponseException. Send waits for the whole reply and keeps body
 * text only for success or 400; GetStream returns once headers arrive and exposes the open content
 * stream only on success. HTTP error statuses never throw here, so callers read StatusCode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Net;
using System.IO;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Evbeto.AIP.GateApiClient.Internal
{
  public class HttpClient : IHttpClient
  {
    private readonly System.Net.Http.HttpClient _client;
    private readonly bool _ignoreInvalidCertificates;

    private static HttpMessageHandler CreateHttpClientHandler(bool ignoreInvalidCertificates)
    {
      var handler = new HttpClientHandler();
      if (ignoreInvalidCertificates)
      {
        handler.ServerCertificateCustomValidationCallback = (req, cer, chain, errors) => true;
      }
      return handler;
    }

    public HttpClient()
      : this(true)
    {
    }

    /// <summary>
    /// The flag is stored so Clone can rebuild an equivalent handler; the handler-taking
    /// constructor alone leaves it false.
    /// </summary>
    public HttpClient(bool ignoreInvalidCertificates)
      : this(CreateHttpClientHandler(ignoreInvalidCertificates))
    {
      _ignoreInvalidCertificates = ignoreInvalidCertificates;
    }

    public HttpClient(HttpMessageHandler handler)
    {
      _client = new System.Net.Http.HttpClient(handler);
    }

    /// <summary>
    /// Only transport failures reach the catch; a reply with any status, including 404 or 500,
    /// comes back as a normal response.
    /// </summary>
    public async Task<IResponse> Send(IRequest request)
    {
      try
      {
        var response = await RunRequest(request).ConfigureAwait(false);
        return response;
      }
      catch (System.Net.Http.HttpRequestException)
      {
        throw new NoApiResponseException(request);
      }
    }

    public async Task<IResponseStream> GetStream(IRequest request)
    {
      try
      {
        var address = new Uri(request.BaseAddress, request.Endpoint);
        using (var message = new HttpRequestMessage(request.Method, address))
        {
          AddHeadersToRequest(message, request.Headers);
          AddContentToRequestIfExists(message, request.Body, request.ContentType);
          // ResponseHeadersRead completes as soon as headers arrive, so a long or open-ended body
          // can be read as it streams instead of being buffered first.
          var response = await _client.SendAsync(message, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);
          var result = await ReshapeResponseStream(response);
          return result;
        }
      }
      catch (System.Net.Http.HttpRequestException)
      {
        throw new NoApiResponseException(request);
      }      
    }

    private async Task<IResponse> RunRequest(IRequest request) {
      var address = new Uri(request.BaseAddress, request.Endpoint);
      using (var message = new HttpRequestMessage(request.Method, address))
      {
        AddHeadersToRequest(message, request.Headers);
        AddContentToRequestIfExists(message, request.Body, request.ContentType);

        var response = await _client.SendAsync(message).ConfigureAwait(false);
        var content = "";
        if (ShouldReadResponseContent(response))
        {
          content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);                    
        }
        response.Dispose();
        var respo = ReshapeResponse(response, content);
        return respo;
      }
    }  

    /// <summary>
    /// True for 200–299 or 400; a 404 or 500 reply therefore carries an empty Body, not null.
    /// </summary>
    private bool ShouldReadResponseContent(HttpResponseMessage response)
    {
      return response.IsSuccessStatusCode || response.StatusCode == HttpStatusCode.BadRequest;
    }

    /// <summary>
    /// These go on the request header collection, which rejects content headers such as
    /// Content-Type, so content type travels through StringContent instead.
    /// </summary>
    private void AddHeadersToRequest(HttpRequestMessage request, Dictionary<string, string> source)
    {
      foreach (var header in source)
      {
        request.Headers.Add(header.Key, header.Value);
      }
    }

    /// <summary>
    /// The body is sent as its ToString() text, so it must already be serialized; null, empty or
    /// whitespace-only bodies send no content at all.
    /// </summary>
    private void AddContentToRequestIfExists(HttpRequestMessage message, object body, string contentType)
    {
      if (body == null)
      {
        return;
      }

      var content = body.ToString();
      if (string.IsNullOrWhiteSpace(content))
      {
        return;
      }

      message.Content = new StringContent(content, Encoding.UTF8, contentType);
    }

    /// <summary>
    /// ContentType keeps only the media type: application/json; charset=utf-8 becomes
    /// application/json, and a missing header gives null.
    /// </summary>
    private Response ReshapeResponse(HttpResponseMessage response, string content = null)
    {
      var result = new Response
      {
        Body = content,
        Headers = ConvertHeadersToDictionary(response),
        StatusCode = response.StatusCode,
        ContentType = response.Content.Headers.ContentType?.MediaType,
      };
      return result;
    }

    /// <summary>
    /// Non-success statuses leave ContentStream null, so callers must check StatusCode before
    /// reading it.
    /// </summary>
    private async Task<ResponseStream> ReshapeResponseStream(HttpResponseMessage response)
    {
      Stream contentStream = null;
      if (response.IsSuccessStatusCode)
      {
        contentStream = await response.Content.ReadAsStreamAsync();
      }
      var result = new ResponseStream()
      {
        Headers = ConvertHeadersToDictionary(response),
        StatusCode = response.StatusCode,
        ContentType = response.Content.Headers.ContentType?.MediaType,
        ContentStream = contentStream
      };
      return result;
    }

    /// <summary>
    /// Takes response headers only, not content headers; a header with values a and b becomes "a,
    /// b", and key lookups are case-sensitive.
    /// </summary>
    private static IReadOnlyDictionary<string, string> ConvertHeadersToDictionary(HttpResponseMessage response)
    {
      var result = response.Headers.ToDictionary(h => h.Key, h => string.Join(", ", h.Value));
      return result;
    }

    /// <summary>
    /// An instance built from a custom handler clones with a default HttpClientHandler and the flag
    /// false.
    /// </summary>
    public IHttpClient Clone()
    {
      var result = new HttpClient(_ignoreInvalidCertificates);
      return result;
    }
  }
}
