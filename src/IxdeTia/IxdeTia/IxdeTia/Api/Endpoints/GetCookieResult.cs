/*
 * Response body of the cookie endpoint: raw cookie strings that UserService stores.
 */
using System.Collections.Generic;

namespace Lorsaro.Api.Endpoints
{
  public class GetCookieResult
  {
    public List<string> Cookies { get; set; }
  }
}
