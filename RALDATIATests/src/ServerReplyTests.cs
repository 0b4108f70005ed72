/*
 * Runs the real main window against the test server, with a Peer as a second user, or against a
 * TcpListener acting as the server. It then checks what Status shows and what the app sends. Each
 * test disposes its App and Peer, which closes any modal dialogs left open and the main form.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace RALDATIA.Tests
{
    /// <summary>Job 18: server replies and errors written in Status, and PING answered.</summary>
    [TestClass]
    public class ServerReplyTests
    {
        [TestMethod]
        public void NickInUseIsReported()
        {
            using (var app = new App())
            using (new Peer(app.Nick))
            {
                app.Click("connectToolStripMenuItem");
                Assert.IsTrue(app.StatusShows(app.Nick + " :Nickname already in use"), app.Status);
            }
        }

        [TestMethod]
        public void ErrorsNoticesAndCtcpsAreWrittenInStatus()
        {
            using (var app = new App())
            using (var peer = new Peer("p" + app.Nick))
            {
                // Names built from the app's nick keep runs apart. The peer joins all three and
                // sets a key, invite-only, and a limit of 1, which its own presence already fills.
                string keyed = "#k" + app.Nick, invite = "#i" + app.Nick, full = "#f" + app.Nick;
                peer.Send("JOIN " + keyed + "," + invite + "," + full);
                peer.Send("MODE " + keyed + " +k secret");
                peer.Send("MODE " + invite + " +i");
                peer.Send("MODE " + full + " +l 1");
                // Modes go out in order on one connection, so the echo of the last one means all
                // three are set before the app joins.
                Assert.IsNotNull(peer.WaitLine("MODE " + full + " +l"));
                app.Connect();

                app.TypeInStatus("/nick 1bad");
                // The nick starts with a digit; Status must show that reply's number followed by "
                // : ".
                Assert.IsTrue(app.StatusShows((int)SoldaNex.Library.IrcMessageType.ERR_ERRONEUSNICKNAME + " : "), app.Status);
                app.TypeInStatus("/foo");
                // The typed command is shown upper-cased.
                Assert.IsTrue(app.StatusShows("Warning Unknown Command: FOO"));
                app.TypeInStatus("/join " + keyed);
                Assert.IsTrue(app.StatusShows("Bad channel key:" + keyed));
                app.TypeInStatus("/join " + invite);
                Assert.IsTrue(app.StatusShows("Can't join " + invite + " because it is invite only."));
                app.TypeInStatus("/join " + full);
                Assert.IsTrue(app.StatusShows("Channel is full: " + full));
                peer.Send("NOTICE " + app.Nick + " :a notice for you");
                Assert.IsTrue(app.StatusShows("NOTICE FROM:" + peer.Nick));
                Assert.IsTrue(app.StatusShows("a notice for you"));
                // Set on the UI thread, since the clipboard needs an STA thread.
                Ui.Run(() => System.Windows.Forms.Clipboard.SetText("copied before"));
                peer.Send("NOTICE " + app.Nick + " :\u000304red\u0003 plain \u00032blue");
                // Colour control characters and their digits are removed from the text in Status.
                Assert.IsTrue(app.StatusShows("red plain blue"), app.Status);
                // Writing new lines in Status must leave the clipboard alone.
                Assert.AreEqual("copied before", Ui.Run(() => System.Windows.Forms.Clipboard.GetText()), "new lines leave the clipboard alone");
                peer.Send("PRIVMSG " + app.Nick + " :\u0001PING 12345\u0001");
                // There is no space between "CTCP FROM" and the nick.
                Assert.IsTrue(app.StatusShows("CTCP FROM" + peer.Nick));
            }
        }

        [TestMethod]
        public async Task RegistrationSendsThePasswordAndPingIsAnswered()
        {
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            // Starts without options.xml; the next line points it at this listener.
            using (var app = new App(false, writeOptions: false))
            {
                app.WriteOptions("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port.ToString());
                // The third argument is the server password.
                app.TypeInStatus("/server 127.0.0.1 " + ((IPEndPoint)server.LocalEndpoint).Port + " sesame");
                using (TcpClient client = await server.AcceptTcpClientAsync())
                using (var reader = new StreamReader(client.GetStream()))
                using (var writer = new StreamWriter(client.GetStream()) { NewLine = "\r\n", AutoFlush = true })
                {
                    // PASS must come before NICK and USER.
                    Assert.AreEqual("PASS sesame", reader.ReadLine());
                    StringAssert.StartsWith(reader.ReadLine(), "NICK");
                    StringAssert.StartsWith(reader.ReadLine(), "USER");
                    // The welcome line completes registration, and the PONG must carry the PING's
                    // token unchanged.
                    writer.WriteLine(":srv 001 " + app.Nick + " :Welcome to the Internet Relay Network " + app.Nick);
                    writer.WriteLine("PING :token42");
                    Assert.AreEqual("PONG :token42", reader.ReadLine());
                    Assert.IsTrue(app.StatusShows("*** PING ? PONG!"));
                }
            }
            // The listener is stopped only after the App is disposed.
            server.Stop();
        }
    }
}
