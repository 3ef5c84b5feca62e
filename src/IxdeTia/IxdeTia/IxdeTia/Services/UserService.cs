/*
 * Manages the signed-in session: logs in against the API and keeps the resulting user, the email
 * and password used, and session cookies in secure storage under three keys. Login stores the user
 * before fetching cookies, because the authenticated handler reads the token from storage. Logout
 * and login announce themselves through CoreEventObserver events. The no-argument overloads replay
 * the stored credentials, which lets the HTTP handler and the web layer re-authenticate without
 * prompting.
 */
using System;
using Lorsaro.Models;
using Lorsaro.Api;
using Lorsaro.Api.Endpoints;
using Lorsaro.Events;
using Lorsaro.Events.Observables;
using Lorsaro.Exceptions;
using Newtonsoft.Json;
using Refit;
using User = Lorsaro.Models.User;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Lorsaro.Extensions;

namespace Lorsaro.Services
{
  public class UserService : IUserService
  {
    /// <summary>
    /// Storage keys shared by the reads below, by Logout (which nulls all three) and by the login
    /// store methods.
    /// </summary>
    private const string StorageCookiesKey = "_cookies";
    private const string StorageUserKey = "_user";
    private const string StorageAuthKey = "_auth";

    private IApiService ApiService;
    
    public UserService(IApiService apiService) => ApiService = apiService;

    /// <summary>
    /// Each getter returns null when nothing was stored or after Logout wrote a serialized null.
    /// </summary>
    public async Task<User> CurrentUser() => await SecureStorage.Get<User>(StorageUserKey).ConfigureAwait(false);
    public async Task<List<string>> GetCookies() => await SecureStorage.Get<List<string>>(StorageCookiesKey).ConfigureAwait(false);
    public async Task<Auth> GetAuthenticationDetails() => await SecureStorage.Get<Auth>(StorageAuthKey).ConfigureAwait(false);
    
    public async Task<bool> HasUser() => (await CurrentUser().ConfigureAwait(false)) != null;

    /// <summary>
    /// The server logout runs first; if it throws, local storage is left intact and no LogoutEvent
    /// is raised.
    /// </summary>
    public async Task Logout()
    {
      await ApiService.Client<Authenticate>().LogOut();

      await Task.WhenAll(
        SecureStorage.Set(StorageCookiesKey, (List<string>)null),
        SecureStorage.Set(StorageUserKey, (User)null),
        SecureStorage.Set(StorageAuthKey, (Auth)null)
      );
      
      App.Resolve<CoreEventObserver>().Raise<LogoutEvent>();
    }

    public async Task<bool> RequestNewPassword(string username)
    {
      try
      {
        var response = await ApiService.Client<Authenticate>().ResetPassword(username);

        // A 2xx response whose body is false counts as failure too; both paths end in the catch
        // and return false.
        if (!response.IsSuccessStatusCode || !response.Content)
        {
          throw new Exception($"Reset failed with status code {response.StatusCode}");
        }

        return true;
      }
      catch (Exception e)
      {
        return false;
      }
    }

    /// <summary>
    /// Returns null rather than throwing when no credentials are stored, which PerformStartUp reads
    /// as not logged in.
    /// </summary>
    public async Task<User> Login()
    {
      var auth = await GetAuthenticationDetails();

      if (auth == null) return null;

      return await Login(auth.Email, auth.Password);
    }

    /// <summary>
    /// Any failure, from HTTP status to a null cookie payload, is rethrown as LoginException with
    /// the cause attached.
    /// </summary>
    public async Task<User> Login(string username, string password)
    {
      try
      {
        var response = await ApiService.Client<Authenticate>().Login(username, password);
        
        if (!response.IsSuccessStatusCode)
        {
          throw new Exception($"Login failed with status code {response.StatusCode}");
        }
        
        // Must precede the cookie call: the authenticated handler takes the bearer token from the
        // user stored here.
        var user = await StoreUser(response.Content, username, password);
        var cookies = await ApiService.AuthenticatedClient<Authenticate>().GetCookie();
        
        await StoreCookies(cookies.Content.Cookies);
        
        // Raised only after user, credentials and cookies are all stored, so subscribers can read
        // them.
        App.Resolve<CoreEventObserver>().Get<LoginEvent>().Raise();
        
        return user;
      }
      catch (Exception e)
      {
        throw new LoginException("Login failed", e);
      }
    }

    private async Task StoreCookies(List<string> cookies)
    {
      await SecureStorage.Set(StorageCookiesKey, cookies);
    }
    
    /// <summary>
    /// Saves the caller's username and password as given, so later replays use exactly what
    /// succeeded.
    /// </summary>
    private async Task<User> StoreUser(AuthenticationResult authenticationResult, string username, string password)
    {
      var user = new User
      {
        Name = authenticationResult.UserDisplayName,
        Token = authenticationResult.Token,
        Email = authenticationResult.UserEmail,
      };

      await SecureStorage.Set(StorageUserKey, user);
      await SecureStorage.Set(StorageAuthKey, new Auth
      {
        Email = username,
        Password = password
      });
      
      return user;
    }

    /// <summary>
    /// Unlike Login(), missing credentials throw; the authenticated handler calls this after a 401.
    /// </summary>
    public async Task<User> RefreshToken()
    {
      var auth = await GetAuthenticationDetails();

      if (auth == null) throw new Exception("Unable to refresh");

      return await Login(auth.Email, auth.Password);
    }
  }
}
