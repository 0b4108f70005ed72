/*
 * Tests IrcNetLib's IrcClient, DccClient and PingEngine against servers that the tests play
 * themselves on loopback. Each test starts a TcpListener on a port the OS picks, points the
 * library at it, and acts as the far end with raw bytes. It then checks the events raised or the
 * lines on the wire. TestServer.FreePort supplies ports with nothing listening. The DCC tests set
 * XDG_CONFIG_HOME first, because the received file is expected under that folder's Received
 * subfolder.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using IrcNetLib;
using IrcNetLib.DCC;
using IrcNetLib.Ping;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace RALDATIA.Tests
{
    /// <summary>Job 20 and the rules of IrcNetLib that the program rests on, against servers played here.</summary>
    [TestClass]
    public class LibraryTests
    {
        private static TcpListener Listen()
        {
            // Port 0 lets the OS choose a free port; PortOf reads it back.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            return listener;
        }

        private static int PortOf(TcpListener listener) => ((IPEndPoint)listener.LocalEndpoint).Port;

        private static void Write(Stream stream, string text)
        {
            // Adds no line ending, so the test decides exactly where a line is split.
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        [TestMethod]
        public async Task ALineSplitAcrossTwoWritesArrivesWhole()
        {
            var listener = Listen();
            var client = new IrcClient("127.0.0.1", PortOf(listener));
            var received = new BlockingCollection<string>();
            client.OnReceived += (s, e) => received.Add(e.myreceivedtext);
            await client.Connect("");
            client.ReceiveText();
            using (TcpClient server = listener.AcceptTcpClient())
            {
                Write(server.GetStream(), ":srv PRIVMSG me :hel");
                // The pause lets the first half arrive as a read of its own before the rest.
                Thread.Sleep(300);
                Write(server.GetStream(), "lo\r\n:srv PING :x\r\n");
                string all = string.Empty;
                // After the first line the text is 24 characters, so the loop goes on; the second
                // line brings it to 38, and the loop stops. Each take waits up to 5 s, and every
                // chunk must be one whole CRLF-ended line.
                while (all.Length < 33 && received.TryTake(out string chunk, 5000))
                {
                    StringAssert.EndsWith(chunk, "\r\n");
                    all += chunk;
                }
                Assert.AreEqual(":srv PRIVMSG me :hello\r\n:srv PING :x\r\n", all);
            }
            client.Disconnect();
            listener.Stop();
        }

        [TestMethod]
        public async Task CommandsReachTheServerAsTheLinesTheyStandFor()
        {
            var listener = Listen();
            var client = new IrcClient("127.0.0.1", PortOf(listener));
            var sent = new List<EventSendArgs>();
            client.DataSend += (s, e) => sent.Add(e);
            await client.Connect("");
            // The client connected before this accept; the connection waits in the listener's
            // backlog.
            using (TcpClient server = listener.AcceptTcpClient())
            using (var reader = new StreamReader(server.GetStream()))
            {
                // The shapes MainForm's Treatline builds and DoCmd joins with spaces.
                client.SendIrcCmd("PRIVMSG", "#c", "hi there");
                // Leading spaces are trimmed. NICK takes no colon, while TOPIC and KICK put the
                // colon before their last part, and a RAW line's own CRLF does not add an empty
                // line.
                client.SendIrcCmd("NICK", "", " bob");
                client.SendIrcCmd("RAW", "", new[] { " MODE #c +m\r\n" }.Merge(" "));
                client.SendIrcCmd("TOPIC", "", new[] { "#c", " new topic" }.Merge(" "));
                client.SendIrcCmd("KICK", "", new[] { "#c", "bob", " go away" }.Merge(" "));
                client.SendIrcCmd("ME", "", new[] { "#c", " waves" }.Merge(" "));
                client.SendRawString("PRIVMSG #c :from an alias");
                string[] expected =
                {
                    "PRIVMSG #c :hi there", "NICK bob", "MODE #c +m", "TOPIC #c :new topic",
                    "KICK #c bob :go away", "PRIVMSG #c :\u0001ACTION waves\u0001", "PRIVMSG #c :from an alias"
                };
                // Lines must arrive in call order; ReadLine strips the CRLF.
                foreach (string line in expected)
                    Assert.AreEqual(line, reader.ReadLine());
            }
            // DataSend reports the first call's command, destination and message as passed, before
            // formatting.
            Assert.AreEqual("PRIVMSG|#c|hi there", sent[0].Command + "|" + sent[0].Destination + "|" + sent[0].Message);
            client.Disconnect();
            listener.Stop();
        }

        [TestMethod]
        public async Task ConnectingToAClosedPortRaisesUnableConnect()
        {
            var client = new IrcClient("127.0.0.1", TestServer.FreePort());
            bool unable = false, connected = false;
            client.ClientUnableConnect += (s, e) => unable = true;
            client.ClientConnected += (s, e) => connected = true;
            // The flags are checked right after the await, so the event must be raised before
            // Connect's task completes.
            await client.Connect("");
            Assert.IsTrue(unable);
            Assert.IsFalse(connected);
        }

        [TestMethod]
        public async Task TheFarEndClosingRaisesDisconnectedOnce()
        {
            var listener = Listen();
            var client = new IrcClient("127.0.0.1", PortOf(listener));
            int disconnected = 0;
            client.ClientDisconnected += (s, e) => Interlocked.Increment(ref disconnected);
            await client.Connect("");
            client.ReceiveText();
            // Accepts and closes at once, so the far end closes first.
            listener.AcceptTcpClient().Close();
            // Waits up to 100 × 50 ms = 5 s for the first event.
            for (int i = 0; i < 100 && disconnected == 0; i++) Thread.Sleep(50);
            // The local Disconnect and the 200 ms wait that follow must not raise a second event;
            // the count has to stay 1.
            client.Disconnect();
            Thread.Sleep(200);
            Assert.AreEqual(1, disconnected);
            listener.Stop();
        }

        [TestMethod]
        public void DccReceiveWritesTheFileAndAcknowledgesEveryByte()
        {
            string folder = Path.Combine(Path.GetTempPath(), "soldanex-dcc-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            var data = new byte[50000];
            // A fixed seed makes the 50000 bytes the same on every run.
            new Random(7).NextBytes(data);
            var listener = Listen();
            uint lastAck = 0;
            var sender = Task.Run(() =>
            {
                using (TcpClient peer = listener.AcceptTcpClient())
                {
                    NetworkStream stream = peer.GetStream();
                    // Six full 8192-byte blocks (49152 bytes), then the last 848.
                    for (int offset = 0; offset < data.Length; offset += 8192)
                        stream.Write(data, offset, Math.Min(8192, data.Length - offset));
                    var ack = new byte[4];
                    // Each acknowledgement is a 4-byte big-endian count of bytes received so far;
                    // for example 00 00 C3 50 reads as 50000. The loop keeps the latest one until
                    // it reaches the file length or a read comes back short.
                    while (lastAck < data.Length && stream.Read(ack, 0, 4) == 4)
                        lastAck = (uint)(ack[0] << 24 | ack[1] << 16 | ack[2] << 8 | ack[3]);
                }
            });
            // 2130706433 is 127.0.0.1 as DCC writes it.
            var client = new DccClient("offer.bin", "2130706433", PortOf(listener).ToString(), data.Length.ToString());
            var percents = new List<int>();
            bool finished = false, error = false;
            client.OnProgress += (s, e) => percents.Add(e.Percent);
            client.OnFinished += (s, e) => finished = true;
            client.OnError += (s, e) => error = true;
            client.StartReceive();
            sender.Wait(10000);
            Assert.IsTrue(finished && !error);
            CollectionAssert.AreEqual(data, File.ReadAllBytes(Path.Combine(folder, "Received", "offer.bin")));
            Assert.AreEqual((uint)data.Length, lastAck);
            Assert.AreEqual(100, percents.Last());
            listener.Stop();
        }

        [TestMethod]
        public void DccReceiveReportsAnErrorWhenTheSenderIsGone()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "soldanex-dcc-" + Guid.NewGuid().ToString("N")));
            var client = new DccClient("gone.bin", "2130706433", TestServer.FreePort().ToString(), "10");
            bool error = false, finished = false;
            client.OnError += (s, e) => error = true;
            client.OnFinished += (s, e) => finished = true;
            client.StartReceive();
            // Checked right after StartReceive, so the error has to be raised before it returns.
            Assert.IsTrue(error && !finished);
        }

        [TestMethod]
        public void PingEngineReportsARoundTrip()
        {
            var listener = Listen();
            // Nothing in the test accepts or answers; the engine is only pointed at a listening
            // port.
            var engine = new PingEngine("127.0.0.1", PortOf(listener), 200);
            var done = new ManualResetEvent(false);
            long roundTrip = -1;
            engine.PingDone += (s, e) => { roundTrip = e.RoundTripTime; done.Set(); };
            engine.Start();
            Assert.IsTrue(done.WaitOne(5000));
            engine.Stop();
            // The round trip must be a real measurement within the 5 s wait.
            Assert.IsTrue(roundTrip >= 0 && roundTrip < 5000);
            listener.Stop();
        }
    }
}
