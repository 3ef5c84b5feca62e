/*
 * Refit interface contracts for the site's REST endpoints covering token login, session cookie
 * retrieval, logout and password reset.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Refit;

namespace Lorsaro.Api.Endpoints
{
  public interface Authenticate
  {
    [Post("/wp-json/jwt-auth/v1/token")]
    Task<ApiResponse<AuthenticationResult>> Login(string username, string password);

    /// <summary>
    /// Called through the authenticated client after login, so the request carries the bearer token
    /// just stored.
    /// </summary>
    [Get("/wp-json/gg/v1/user/cookie")]
    Task<ApiResponse<GetCookieResult>> GetCookie();

    [Get("/wp-json/gg/v1/user/logout")]
    Task LogOut();

    [Post("/wp-json/gg/v1/user/reset-password")]
    Task<ApiResponse<bool>> ResetPassword(string email);
  }
}
