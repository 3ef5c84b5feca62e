/*
 * Called by SessionWebViewClient on each page start with the URL being loaded.
 */
using System.Threading.Tasks;

namespace Lorsaro.Services
{
  public interface IWebService
  {
    Task<bool> InvokeLogoutIfNeeded(string url);
  }
}
