/*
 * Describes the user session: two Login overloads, logout, token refresh, password reset request,
 * and reads of the user, auth details and cookies.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Lorsaro.Models;

namespace Lorsaro.Services
{
  public interface IUserService
  {
    Task<User> CurrentUser();
    Task<List<string>> GetCookies();
    Task<bool> HasUser();
    Task<Auth> GetAuthenticationDetails();
    Task Logout();
    Task<bool> RequestNewPassword(string username);
    Task<User> Login();
    Task<User> Login(string username, string password);
    Task<User> RefreshToken();
  }
}
