/*
 * Measures latency by timing a TCP connect to host:port on a repeating timer and reports each
 * success through PingDone on the creator's synchronization context.
 */
using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading;

namespace IrcNetLib.Ping
{
    public class PingEngineArgs : EventArgs
    {
        /// <summary>Milliseconds.</summary>
        public readonly long RoundTripTime;

        public PingEngineArgs(long roundTripTime)
        {
            RoundTripTime = roundTripTime;
        }
    }

    /// <summary>
    /// Every interval, times a TCP connection to host:port and reports the round trip.
    /// </summary>
    public class PingEngine
    {
        private readonly EventRaiser _raiser = new EventRaiser();
        private readonly string _host;
        private readonly int _port;
        private readonly int _interval;
        private Timer _timer;

        public event EventHandler<PingEngineArgs> PingDone;

        public PingEngine(string host, int port, int intervalMs)
        {
            _host = host;
            _port = port;
            _interval = intervalMs;
        }

        public void Start()
        {
            // Due time 0 runs the first measurement at once, then every interval on thread-pool
            // threads. A slow connect can overlap the next tick.
            _timer = new Timer(_ => Measure(), null, 0, _interval);
        }

        public void Stop()
        {
            _timer?.Dispose();
            _timer = null;
        }

        private void Measure()
        {
            // The time includes name resolution and connection setup, not an ICMP echo.
            var clock = Stopwatch.StartNew();
            try
            {
                using (var tcp = new TcpClient())
                    tcp.Connect(_host, _port);
            }
            catch (SocketException)
            {
                // A failed connect reports nothing, so handlers see only successful round trips.
                return;
            }
            _raiser.Raise(this, PingDone, new PingEngineArgs(clock.ElapsedMilliseconds));
        }
    }
}
