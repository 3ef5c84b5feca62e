/*
 * Refit contract for posting a token to the site's user endpoint.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Refit;

namespace Lorsaro.Api.Endpoints
{
  public interface Token
  {
    [Post("/wp-json/gg/v1/user/token")]
    Task<ApiResponse<bool>> SetToken(string token);
  }
}
