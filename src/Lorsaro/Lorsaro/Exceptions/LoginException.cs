/*
 * A login failure exception that keeps its cause as the inner exception.
 */
using System;

namespace Lorsaro.Exceptions
{
  public class LoginException : Exception
  {
    public LoginException(string message, Exception innerException) : base(message, innerException) { }
  }
}
