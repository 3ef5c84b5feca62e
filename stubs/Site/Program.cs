// Stand-in for the site's REST API (WordPress's JWT authentication and the gg/v1 endpoints), which
// can't be reached from here. Users come from users.json beside it; tokens are random and kept in
// memory, so a restart makes stored tokens stale. It prints one line per request, saying what it did.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

// Maps token, login-cookie, push-token, password-reset and logout routes onto a minimal web app. A
// token request matches a user by email, ignoring case, or by exact nicename, checks the password,
// and stores a random token in sessions. The cookie and push-token routes then look that token up
// from the Bearer header through Authorized.
var builder = WebApplication.CreateBuilder(args);
builder.Logging.ClearProviders();
var app = builder.Build();
var users = JsonSerializer.Deserialize<List<SiteUser>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "users.json")), new JsonSerializerOptions(JsonSerializerDefaults.Web));
var sessions = new ConcurrentDictionary<string, SiteUser>();

SiteUser Authorized(HttpRequest request)
{
  string header = request.Headers.Authorization.ToString();
  return header.StartsWith("Bearer ") && sessions.TryGetValue(header.Substring(7), out var user) ? user : null;
}

IResult Say(string line, IResult result)
{
  Console.WriteLine("site: " + line);
  return result;
}

IResult Unauthorized(string what) => Say(what + " refused: unknown token", Results.Json(new { code = "jwt_auth_invalid_token" }, statusCode: 401));

app.MapPost("/wp-json/jwt-auth/v1/token", (string username, string password) =>
{
  var user = users.FirstOrDefault(u => string.Equals(u.Email, username, StringComparison.OrdinalIgnoreCase) || u.Nicename == username);
  if (user == null || user.Password != password) return Say($"token refused for {username}", Results.Json(new { code = "[jwt_auth] incorrect_password" }, statusCode: 403));

  string token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
  sessions[token] = user;
  return Say($"token issued for {user.Email}", Results.Json(new { token, user_display_name = user.Name, user_email = user.Email, user_nicename = user.Nicename }));
});

app.MapGet("/wp-json/gg/v1/user/cookie", (HttpRequest request) =>
{
  var user = Authorized(request);
  if (user == null) return Unauthorized("cookie");

  string hash = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(request.Host.Value))).ToLowerInvariant();
  string value = $"{user.Nicename}|{DateTimeOffset.UtcNow.AddDays(2).ToUnixTimeSeconds()}|{request.Headers.Authorization.ToString().Substring(7)}";
  var cookies = new[] { $"wordpress_logged_in_{hash}={value}; path=/; secure; HttpOnly", $"wordpress_sec_{hash}={value}; path=/wp-admin; secure; HttpOnly" };
  return Say($"login cookies given to {user.Email}", Results.Json(new { cookies }));
});

app.MapPost("/wp-json/gg/v1/user/token", (string token, HttpRequest request) =>
{
  var user = Authorized(request);
  if (user == null) return Unauthorized("push token");
  return Say($"push token {token} kept for {user.Email}", Results.Json(true));
});

app.MapPost("/wp-json/gg/v1/user/reset-password", (string email) =>
{
  bool known = users.Any(u => string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase));
  return Say(known ? $"password reset mailed to {email}" : $"password reset refused: {email} unknown", Results.Json(known));
});

app.MapGet("/wp-json/gg/v1/user/logout", () => Say("logged out", Results.Ok()));

app.Lifetime.ApplicationStarted.Register(() => Console.WriteLine("site: listening on " + string.Join(", ", app.Urls)));
app.Run();

record SiteUser(string Name, string Email, string Password)
{
  public string Nicename => Name.ToLowerInvariant().Replace(' ', '-');
}
