/*
 * Typed wrapper over the Xamarin.Essentials secure store using JSON text.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace Lorsaro.Services
{
  public class SecureStorage
  {
    public static async Task<T> Get<T>(string key) where T: new()
    {
      var value = await Xamarin.Essentials.SecureStorage.GetAsync(key).ConfigureAwait(false);
      // A missing or empty entry returns default(T), null for reference types.
      return !String.IsNullOrEmpty(value) ? JsonConvert.DeserializeObject<T>(value) : default(T);
    }

    /// <summary>
    /// A null payload is stored as the text "null", which Get deserializes back to null.
    /// </summary>
    public static async Task Set<T>(string key, T payload)
    {
      await  Xamarin.Essentials.SecureStorage.SetAsync(key, JsonConvert.SerializeObject(payload)).ConfigureAwait(false);
    }
  }
}
