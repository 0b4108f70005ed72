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
            using (var app = new App(false, folder =>
            {
                var servers = new ServerFactory(Path.Combine(folder, "ServersList.xml"));
                servers.AddGroup("LocalNet");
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
                app.WriteOptions(TestServer.Host, TestServer.Port.ToString());
                app.Connect();
                Assert.IsTrue(app.StatusShows("MOTD"));
                Assert.IsTrue(Ui.WaitFor(() => app.Main.MyStatus.Text == "Status - " + TestServer.Host + " [" + app.Nick + "]"));
                Assert.AreEqual("ClientConnected", Ui.Run(() => app.Get<StatusStrip>("statusStrip1").Items[1].Text));
                var options = new OptionsFactory(Path.Combine(app.DataFolder, "options.xml")).CurrentConfig;
                Assert.AreEqual(TestServer.Host, options.PREVSERV);
                Assert.AreEqual(TestServer.Port.ToString(), options.PREVPORT);
                Assert.IsTrue(Ui.WaitFor(() => app.Get<ToolStripStatusLabel>("tsItemPing").Text.EndsWith("Ms") && app.Get<ToolStripStatusLabel>("tsItemPing").Text != "0 Ms"));
            }
        }
    }
}
