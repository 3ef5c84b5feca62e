/*
 * Pushes a token to the server through the authenticated client, suppressing any failure so
 * callers never see an exception.
 */
using System;
using System.Threading.Tasks;
using Lorsaro.Api;
using Lorsaro.Api.Endpoints;
using Token = Lorsaro.Api.Endpoints.Token;

namespace Lorsaro.Services
{
  public class TokenService : ITokenService
  {
    private IApiService ApiService;

    public TokenService(IApiService apiService)
    {
      ApiService = apiService;
    }

    /// <summary>
    /// Any exception, including a missing stored token in the authenticated handler, is caught here
    /// and the task still completes normally.
    /// </summary>
    public async Task SetToken(string token)
    {
      try
      {
        await ApiService.AuthenticatedClient<Token>().SetToken(token);
      }
      catch (Exception e)
      {
        // ignored
      }
    }
  }
}
