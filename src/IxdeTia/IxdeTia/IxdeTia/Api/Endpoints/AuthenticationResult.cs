/*
 * JSON shape of the token login response, mapped onto a stored User by UserService.
 */
using Newtonsoft.Json;

namespace Lorsaro.Api.Endpoints
{
  public class AuthenticationResult
  {
    [JsonProperty("token")]
    public string Token { get; set; }
    
    [JsonProperty("user_display_name")]
    public string UserDisplayName { get; set; }
    
    [JsonProperty("user_email")]
    public string UserEmail { get; set; }
    
    [JsonProperty("user_nicename")]
    public string UserNicename { get; set; }
  }
}
