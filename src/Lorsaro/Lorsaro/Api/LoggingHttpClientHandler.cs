/*
 * Base handler for the API clients; it reads the request method and path, then forwards the
 * request unchanged to the standard handler.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace Lorsaro.Api
{
  public class LoggingHttpClientHandler : HttpClientHandler
  {
    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
      var startLog = $"🌍 [{request.Method.Method}] => {request.RequestUri.PathAndQuery}";
      
      var response = await base.SendAsync(request, cancellationToken);

      return response;
    }
  }
}
