/*
 * Debug console logger with thread id, namespace and a fixed-width caller prefix, indented by a
 * shared nesting depth. Every public print method is marked Conditional("DEBUG"), so in other
 * builds the calls and their argument expressions are removed. Depth is a static counter shared by
 * all threads without locking.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace Lorsaro
{
  public static class Logger
  {

    /// <summary>
    /// Width the caller type name is cut or padded to.
    /// </summary>
    private const int PrefixLength = 18;
    private static int Depth = 0;

    public static void Increment() => Depth++;
    /// <summary>
    /// Clamps at zero so unbalanced Decrement calls cannot drive indentation negative.
    /// </summary>
    public static void Decrement() => Depth = Depth - 1 < 0 ? 0 : Depth - 1;

    [Conditional("DEBUG")]
    public static void Todo(object obj, string msg) { }

    [Conditional("DEBUG")]
    public static void Print(object obj, string msg)
    {
      // Thread 7 prints as "[007]"; each depth level adds two spaces before the message.
      Console.WriteLine(
        $"[{string.Format("{0:D3}", Thread.CurrentThread.ManagedThreadId)}] [" +
        $"{typeof(Logger).Namespace}] [" +
        GetPrefix(obj) + $"] {new string(' ', Depth * 2)}{msg}");
    }

    /// <summary>
    /// Null obj falls back to the namespace; "UserService" (11 chars) gets 7 leading spaces, names
    /// longer than 18 are cut to 18.
    /// </summary>
    private static string GetPrefix(object obj) => (obj?.GetType()?.Name ?? typeof(Logger).Namespace) switch
    {
      { Length: > PrefixLength } str => str.Substring(0, PrefixLength),
      { } str => str.PadLeft(PrefixLength, ' ')
    };

    [Conditional("DEBUG")]
    public static void Print(object obj, Exception msg, string extra = "")
    {
      extra = string.IsNullOrEmpty(extra) ? "" : $": {extra}";

      var exceptions = false;

      if (msg is AggregateException ae)
        foreach (var aeException in ae.InnerExceptions)
        {
          exceptions = true;
          Increment();
          Decrement();
        }

      if (exceptions) return;

      if (msg.InnerException != null)
      {
        Increment();
        Decrement();
      }
    }

    [Conditional("DEBUG")]
    public static void PrintStartBanner()
    {
      var namespaceName = typeof(Logger).Namespace;
    }

    [Conditional("DEBUG")]
    public static void PrintList(object obj, IEnumerable<string> list)
    {
      // Concatenating 0 keeps Max from throwing on an empty list, giving 2; longest entry 5 gives
      // 7.
      var maxLength = list.Select(str => str.Length).Concat(new[] { 0 }).Max() + 2;

      foreach (var variable in list)
      {
        var diff = string.Empty;
        if (maxLength - variable.Length - 1 > 0)
          diff = new string(' ', maxLength - variable.Length - 1);
      }
    }
  }
}
