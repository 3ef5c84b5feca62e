/*
 * Declares how callers get API clients of type T, plain with optional Refit settings or
 * authenticated.
 */
using Refit;

namespace Lorsaro.Api
{
  public interface IApiService
  {
    T Client<T>(RefitSettings settings = null);
    T AuthenticatedClient<T>();
  }
}
