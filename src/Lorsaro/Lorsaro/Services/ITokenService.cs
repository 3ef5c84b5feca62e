/*
 * Declares an asynchronous call that takes a token string.
 */
using System.Threading.Tasks;

namespace Lorsaro.Services
{
  public interface ITokenService
  {
    Task SetToken(string token);
  }
}
