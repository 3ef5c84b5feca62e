/*
 * Signed-in user; Token is the bearer value used by the authenticated handler.
 */
namespace Lorsaro.Models
{
  public class User
  {
    public string Name { get; set; }
    public string Email { get; set; }
    public string Token { get; set; }
  }
}
