/*
 * Builds two HTTP clients against one host and hands out Refit proxies over them: a plain one and
 * one whose handler adds and refreshes bearer tokens.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Refit;

namespace Lorsaro.Api
{
  public class ApiService : IApiService
  {
    private string Host;

    private HttpClient AuthenticatedHttpClient;
    private HttpClient HttpClient;
    private RefitSettings Settings = new RefitSettings(new NewtonsoftJsonContentSerializer());


    public ApiService()
    {
      // An IXDETIA_API_HOST environment variable overrides the built-in default host.
      Host = Environment.GetEnvironmentVariable("IXDETIA_API_HOST") ?? "https://wellbeing.example";

      AuthenticatedHttpClient = new HttpClient(new AuthenticatedHttpClientHandler()) {BaseAddress = new Uri(Host)};
      AuthenticatedHttpClient.DefaultRequestHeaders.Add("Accept", "application/json");

      HttpClient = new HttpClient(new HttpClientHandler()) { BaseAddress = new Uri(Host) };
      HttpClient.DefaultRequestHeaders.Add("Accept", "application/json");
    }

    /// <summary>
    /// A new proxy is created on each call but shares the long-lived HttpClient, so connections are
    /// reused.
    /// </summary>
    public T Client<T>(RefitSettings settings = null)
    {
      return RestService.For<T>(HttpClient, settings ?? Settings);
    }

    public T AuthenticatedClient<T>()
    {
      return RestService.For<T>(AuthenticatedHttpClient, Settings);
    }
  }
}
