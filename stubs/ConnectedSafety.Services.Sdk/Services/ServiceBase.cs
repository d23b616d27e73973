// Stand-in for the cloud API's client SDK (ConnectedSafety.Services.Sdk): sends JSON requests to
// the server with HttpClient and Newtonsoft.Json.
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using ConnectedSafety.Services.Sdk.Exceptions;
using Newtonsoft.Json;

namespace ConnectedSafety.Services.Sdk.Services
{
  /// <summary>
  /// Base of the services that call the cloud API.
  /// </summary>
  public abstract class ServiceBase
  {
    private static readonly HttpClient Client = new HttpClient();
    private readonly Uri _baseUri;

    protected ServiceBase(string baseUrl)
    {
      _baseUri = new Uri(baseUrl);
    }

    /// <summary>
    /// Sends the request and reads the JSON reply into T; an empty reply gives default.
    /// </summary>
    protected async Task<T> SendRequestAsync<T>(string relativeUri, HttpMethod method, string token, object requestData = null)
    {
      var reply = await SendAsync(relativeUri, method, token, requestData);
      return string.IsNullOrEmpty(reply) ? default : JsonConvert.DeserializeObject<T>(reply);
    }

    /// <summary>
    /// Sends the request and ignores the reply.
    /// </summary>
    protected async Task SendRequestAsync(string relativeUri, HttpMethod method, string token, object requestData = null)
    {
      await SendAsync(relativeUri, method, token, requestData);
    }

    private async Task<string> SendAsync(string relativeUri, HttpMethod method, string token, object requestData)
    {
      using var request = new HttpRequestMessage(method, new Uri(_baseUri, relativeUri));

      if (!string.IsNullOrEmpty(token))
        request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

      if (requestData != null)
        request.Content = new StringContent(JsonConvert.SerializeObject(requestData), Encoding.UTF8, "application/json");

      using var response = await Client.SendAsync(request);

      if (response.StatusCode == HttpStatusCode.Unauthorized)
        throw new UnauthorizedCommunicationException($"{method} {relativeUri} was refused: unauthorized");

      response.EnsureSuccessStatusCode();
      return await response.Content.ReadAsStringAsync();
    }
  }
}
