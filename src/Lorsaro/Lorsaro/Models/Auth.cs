/*
 * Email and password pair that UserService stores and replays to log in again.
 */
namespace Lorsaro.Models
{
  public class Auth
  {
    public string Email { get; set; }
    public string Password { get; set; }
  }
}
