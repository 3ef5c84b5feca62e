/*
 * Declares access to a SimpleInjector container and a step that initializes the app.
 */
using SimpleInjector;

namespace Lorsaro
{
  public interface ISharedApplication
  {
    Container Container();
    void InitializeApp();
  }
}
