/*
 * Starts an IRC server process on a free loopback port once for the whole test assembly and tears
 * it down at the end. The config template beside the test binaries is copied to a per-port temp
 * folder with its port rewritten. Start then waits until the port accepts connections and
 * publishes host and port through environment variables, which Host and Port read back. Start must
 * therefore run before any test uses Host or Port.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace RALDATIA.Tests
{
    /// <summary>
    /// Starts ngircd on 127.0.0.1 on a free port for the whole run, from ngircd.conf beside the
    /// tests, and points the IRC_TEST_HOST / IRC_TEST_PORT settings at it.
    /// </summary>
    [TestClass]
    public static class TestServer
    {
        private static Process _server;

        public static string Host => Environment.GetEnvironmentVariable("IRC_TEST_HOST");
        /// <summary>
        /// Parses on every read; if Start has not set the variable yet, int.Parse gets null and
        /// throws.
        /// </summary>
        public static int Port => int.Parse(Environment.GetEnvironmentVariable("IRC_TEST_PORT"));

        [AssemblyInitialize]
        public static void Start(TestContext context)
        {
            int port = FreePort();
            string folder = Path.Combine(Path.GetTempPath(), "soldanex-tests-" + port);
            Directory.CreateDirectory(folder);
            string config = Path.Combine(folder, "ngircd.conf");
            string template = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ngircd.conf"));
            // Only the exact text "Ports = 6667" is replaced, so the template must contain it
            // verbatim or the server keeps its own port.
            File.WriteAllText(config, template.Replace("Ports = 6667", "Ports = " + port));
            _server = Process.Start(new ProcessStartInfo("/usr/sbin/ngircd", "--nodaemon --config " + config)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            // Both redirected streams are read asynchronously and discarded so the child never
            // stalls on a full pipe.
            _server.OutputDataReceived += (s, e) => { };
            _server.BeginOutputReadLine();
            _server.BeginErrorReadLine();
            // Polls up to 100 times, 100 ms apart (about 10 s), until a connection succeeds.
            for (int i = 0; i < 100 && !Accepts(port); i++) Thread.Sleep(100);
            Environment.SetEnvironmentVariable("IRC_TEST_HOST", "127.0.0.1");
            Environment.SetEnvironmentVariable("IRC_TEST_PORT", port.ToString());
        }

        [AssemblyCleanup]
        public static void Stop()
        {
            // Kill is skipped if the process already exited, which would otherwise throw.
            if (_server != null && !_server.HasExited) _server.Kill();
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Binding to port 0 lets the OS choose a free port, and the listener is stopped so the
            // server can bind that port itself.
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static bool Accepts(int port)
        {
            try
            {
                using (var tcp = new TcpClient()) tcp.Connect(IPAddress.Loopback, port);
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
