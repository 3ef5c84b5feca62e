/*
 * Adds a bearer token from the stored user to each outgoing request, and on a 401 logs in again
 * with stored credentials and resends once.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Lorsaro.Models;
using Lorsaro.Services;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Lorsaro.Api
{
  public class AuthenticatedHttpClientHandler : LoggingHttpClientHandler
  {
    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
      var userService = App.Resolve<IUserService>();

      // A caller-supplied Authorization header is kept and not overwritten.
      if (request.Headers.Authorization == null)
      {
        var user = await userService.CurrentUser();
        
        if (string.IsNullOrEmpty(user.Token)) throw new Exception("Unable to make an authenticated api request");

        request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", user.Token);
      }
      
      var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);

      // Only one retry is made; a second 401 is returned to the caller unchanged.
      if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
      {
        // RefreshToken stores the new user before returning, so later requests pick up the fresh
        // token.
        var user = await userService.RefreshToken();
        
        request.Headers.Remove("Authorization");
        request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", user.Token);
        response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
      }
      
      return response;
    }
  }
}
