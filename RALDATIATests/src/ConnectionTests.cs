/*
 * Checks the client's connection life cycle against the test IRC server: the first start,
 * connecting and saving the previous server, connecting from the server list menu, the /server
 * command and disconnecting. Some tests prepare the data folder before the App starts by writing a
 * ServersList.xml through ServerFactory. Tests read options.xml back through OptionsFactory to see
 * what the client saved. Reconnect steps count how often a status line appears by splitting the
 * status text on it: a split into three parts means the line appears twice.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using SoldaNex.Library;

namespace RALDATIA.Tests
{
    /// <summary>Jobs 1 to 5: start, connect, the server list, /server and disconnect.</summary>
    [TestClass]
    public class ConnectionTests
    {
        [TestMethod]
        public void StartCreatesDefaultsAndFillsServerList()
        {
            // With writeOptions off, the option values asserted below are the client's own
            // defaults. The prepare callback writes a server list with one group holding one
            // server.
            using (var app = new App(false, writeOptions: false, prepare: folder =>
            {
                var servers = new ServerFactory(Path.Combine(folder, "ServersList.xml"));
                servers.AddGroup("LocalNet");
                // The server is filed under the group just added, which is the only item in the
                // working list.
                servers.AddServer("Local", "127.0.0.1", 6667, servers.WorkingList.Items[0].NetworkID);
                servers.Save();
            }))
            {
                Assert.IsTrue(app.StatusShows("Welcome to SoldaNex!"));
                var options = new OptionsFactory(Path.Combine(app.DataFolder, "options.xml")).CurrentConfig;
                Assert.AreEqual("SoldaNex-Nick", options.NICK);
                Assert.AreEqual("6667", options.PREVPORT);
                Assert.IsTrue(File.Exists(Path.Combine(app.DataFolder, "aliaslist.xml")));
                string[] menu = Ui.Run(() => app.Get<ToolStripMenuItem>("serverListToolStripMenuItem").DropDownItems.Cast<ToolStripMenuItem>()
                    .Select(n => n.Text + ":" + n.DropDownItems[0].Text).ToArray());
                CollectionAssert.AreEqual(new[] { "LocalNet:127.0.0.1" }, menu);
            }
        }

        [TestMethod]
        public void ConnectRegistersAndSavesThePreviousServer()
        {
            using (var app = new App())
            {
                // The options point at the test server before connecting. After the connection
                // they are read back to see which server and port the client saved as previous.
                app.WriteOptions(TestServer.Host, TestServer.Port.ToString());
                app.Connect();
                Assert.IsTrue(app.StatusShows("MOTD"));
                // The status window title takes the form "Status - <host> [<nick>]" once
                // registered.
                Assert.IsTrue(Ui.WaitFor(() => app.Main.MyStatus.Text == "Status - " + TestServer.Host + " [" + app.Nick + "]"));
                Assert.AreEqual("ClientConnected", Ui.Run(() => app.Get<StatusStrip>("statusStrip1").Items[1].Text));
                var options = new OptionsFactory(Path.Combine(app.DataFolder, "options.xml")).CurrentConfig;
                Assert.AreEqual(TestServer.Host, options.PREVSERV);
                Assert.AreEqual(TestServer.Port.ToString(), options.PREVPORT);
                // A "Ms" reading other than "0 Ms" shows that a ping round trip was measured.
                Assert.IsTrue(Ui.WaitFor(() => app.Get<ToolStripStatusLabel>("tsItemPing").Text.EndsWith("Ms") && app.Get<ToolStripStatusLabel>("tsItemPing").Text != "0 Ms"));
            }
        }
        [TestMethod]
        public void ServerListEntryConnectsThere()
        {
            using (var app = new App(false, folder =>
            {
                var servers = new ServerFactory(Path.Combine(folder, "ServersList.xml"));
                servers.AddGroup("LocalNet");
                servers.AddServer("Local", TestServer.Host, TestServer.Port, servers.WorkingList.Items[0].NetworkID);
                servers.Save();
            }))
            {
                // Clicking the first server of the first group connects to it.
                Ui.Run(() => ((ToolStripMenuItem)app.Get<ToolStripMenuItem>("serverListToolStripMenuItem").DropDownItems[0]).DropDownItems[0].PerformClick());
                Assert.IsTrue(app.StatusShows("Welcome to the Internet Relay Network"), app.Status);
                // The port of the server picked from the list is saved as the previous port.
                Assert.AreEqual(TestServer.Port.ToString(), new OptionsFactory(Path.Combine(app.DataFolder, "options.xml")).CurrentConfig.PREVPORT);
                // Picking a server while connected drops the first connection (after ngircd's
                // penalty time, as in the /server test).
                System.Threading.Thread.Sleep(4000);
                Ui.Run(() => ((ToolStripMenuItem)app.Get<ToolStripMenuItem>("serverListToolStripMenuItem").DropDownItems[0]).DropDownItems[0].PerformClick());
                Assert.IsTrue(app.StatusShows("*** Disconnected"), app.Status);
                // Two welcome lines split the status text into three parts, one from each
                // connection.
                Assert.IsTrue(Ui.WaitFor(() => app.Status.Split(new[] { "Welcome to the Internet Relay Network" }, System.StringSplitOptions.None).Length == 3), app.Status);
            }
        }

        [TestMethod]
        public void ServerCommandReplacesTheConnectionAndReportsBadArguments()
        {
            using (var app = new App(false))
            {
                // A port that is not a number is reported and no connection is made.
                app.TypeInStatus("/server " + TestServer.Host + " notaport");
                Assert.IsTrue(app.StatusShows("Server command: Bad port"));
                // Leaving the port out is reported as a separate error.
                app.TypeInStatus("/server " + TestServer.Host);
                Assert.IsTrue(app.StatusShows("Server command: missing port argument"));
                Assert.IsTrue(Ui.Run(() => app.Get<ToolStripMenuItem>("ttooToolStripMenuItem").Enabled), "Tools stays reachable");
                // With both arguments, /server connects.
                app.TypeInStatus("/server " + TestServer.Host + " " + TestServer.Port);
                Assert.IsTrue(app.StatusShows("Welcome to the Internet Relay Network"), app.Status);
                // ngircd reads nothing from a client while its penalty time runs, the closing of the
                // first connection included; a user is no faster than this.
                System.Threading.Thread.Sleep(4000);
                // A second /server while connected first drops the current connection, so a
                // disconnect line is expected before the second welcome.
                app.TypeInStatus("/server " + TestServer.Host + " " + TestServer.Port);
                Assert.IsTrue(app.StatusShows("*** Disconnected"));
                Assert.IsTrue(Ui.WaitFor(() => app.Status.Split(new[] { "Welcome to the Internet Relay Network" }, System.StringSplitOptions.None).Length == 3), app.Status);
            }
        }

        [TestMethod]
        public void DisconnectRemovesChannelButtonsAndRestoresTheControls()
        {
            using (var app = new App())
            {
                // Before any connection, Disconnect is disabled.
                Assert.IsFalse(Ui.Run(() => app.Get<ToolStripMenuItem>("disconnectToolStripMenuItem").Enabled));
                app.Click("tsConnectDisconnectButton");
                Assert.IsTrue(app.StatusShows("Welcome to the Internet Relay Network"));
                app.Join("#d" + app.Nick);
                app.Click("tsConnectDisconnectButton");
                Assert.IsTrue(app.StatusShows("*** Disconnected"));
                // The side bar falls back to two items once the joined channel's button is
                // removed.
                Assert.IsTrue(Ui.WaitFor(() => app.Get<ToolStrip>("sideBarStrip").Items.Count == 2));
                Assert.IsTrue(Ui.Run(() => app.Get<ToolStripMenuItem>("connectToolStripMenuItem").Enabled && !app.Get<ToolStripMenuItem>("disconnectToolStripMenuItem").Enabled));
                Assert.AreEqual("Not ClientConnected", Ui.Run(() => app.Get<StatusStrip>("statusStrip1").Items[1].Text));

                // Connecting to the previous server reuses the saved host and port.
                app.Click("connectToPreviousServerToolStripMenuItem");
                Assert.IsTrue(Ui.WaitFor(() => app.Get<StatusStrip>("statusStrip1").Items[1].Text == "ClientConnected"));
                app.Click("disconnectToolStripMenuItem");
                // Disconnecting through the menu adds a second "*** Disconnected", giving three
                // parts.
                Assert.IsTrue(Ui.WaitFor(() => app.Status.Split(new[] { "*** Disconnected" }, System.StringSplitOptions.None).Length == 3));
            }
        }
    }
}
