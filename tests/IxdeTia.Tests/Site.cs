/*
 * Runs the site as a child dotnet process on a free loopback port for one test, points the app at
 * it through an environment variable, and gives each instance its own secure-storage file. The
 * site's output lines are collected so tests can check what it printed. Start blocks until the
 * site prints that it listens, Dispose kills it, and Restart does both on the same URL.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace IxdeTia.Tests
{
    // Starts the site stand-in on a free port of 127.0.0.1, points the app at it and gives the app
    // a secure storage of its own.
    public sealed class Site : IDisposable
    {
        /// <summary>
        /// The tests log in with these and expect Name back as the current user's name.
        /// </summary>
        public const string Name = "Anna de Vries", Email = "anna@example.com", Password = "welkom01";

        /// <summary>
        /// Filled by the output handler on another thread and read by tests, so every access locks
        /// the list itself.
        /// </summary>
        private readonly List<string> Output = new List<string>();
        private Process Process;

        public Site()
        {
            // Port 0 makes the OS pick a free port. The listener is stopped again so the site can
            // bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            this.Url = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}";
            listener.Stop();
            // The variable is process-wide, so it is set before any app start in a test, and each
            // new Site overwrites it.
            Environment.SetEnvironmentVariable("IXDETIA_API_HOST", this.Url);
            // A new GUID folder per Site keeps credentials stored by earlier tests out of reach.
            Xamarin.Essentials.SecureStorage.FilePath = Path.Combine(Path.GetTempPath(), "ixdetia-tests", Guid.NewGuid().ToString("N"), "storage.json");
            this.Start();
        }

        public string Url { get; }

        public string[] Lines
        {
            // A copy is made under the lock, so callers can enumerate it while lines keep
            // arriving.
            get { lock (this.Output) return this.Output.ToArray(); }
        }

        /// <summary>
        /// Site lines carry the "site: " prefix and must match whole.
        /// </summary>
        public bool Said(string line) => this.Lines.Contains("site: " + line);

        private void Start()
        {
            // Completed by the output handler when the ready line appears, which releases the wait
            // at the end of Start.
            var listening = new TaskCompletionSource();
            this.Process = new Process { StartInfo = new ProcessStartInfo("dotnet", $"Site.dll --urls {this.Url}") { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardOutput = true } };
            this.Process.OutputDataReceived += (sender, e) =>
            {
                // Null data marks the end of the output stream.
                if (e.Data == null) return;
                lock (this.Output) this.Output.Add(e.Data);
                // TrySetResult is used so that a second matching line does not throw.
                if (e.Data.StartsWith("site: listening")) listening.TrySetResult();
            };
            this.Process.Start();
            this.Process.BeginOutputReadLine();
            if (!listening.Task.Wait(TimeSpan.FromSeconds(30))) throw new TimeoutException("the site stand-in did not start");
        }

        // A restart forgets every token it gave.
        public void Restart()
        {
            this.Dispose();
            this.Start();
        }

        public void Dispose()
        {
            // WaitForExit makes sure the process has ended before a Restart starts another on the
            // same port.
            this.Process.Kill();
            this.Process.WaitForExit();
        }
    }
}
