/*
 * Exercises whole features of the running client: aliases loaded from the data folder or made in
 * the alias editor, the channel list, the options dialog, the about box, receiving a DCC file, and
 * window handling up to exit. Dialogs are opened by a click sent through Ui.Post, picked up with
 * Ui.Dialog, and then filled and closed inside Ui.Run. The test then waits for the files the
 * client writes in its DataFolder or for the lines a Peer receives from the server.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using SoldaNex.Forms;
using SoldaNex.Library;

namespace RALDATIA.Tests
{
    /// <summary>Jobs 11 to 17 and 19: aliases, the editor, the channel list, options, about, DCC and windows.</summary>
    [TestClass]
    public class FeatureTests
    {
        /// <summary>
        /// Writes an aliaslist.xml that lists one alias file with its Active flag. bool.ToString
        /// gives "True" or "False", and ToLower turns these into "true" and "false".
        /// </summary>
        private static void WriteAliasList(string folder, string aliasFile, bool active) =>
            File.WriteAllText(Path.Combine(folder, "aliaslist.xml"),
                "<?xml version=\"1.0\"?><ArrayOfAliasFileDesc><AliasFileDesc><Active>" + active.ToString().ToLower() +
                "</Active><FilePath>" + aliasFile + "</FilePath></AliasFileDesc></ArrayOfAliasFileDesc>");

        [TestMethod]
        public void ActiveAliasesExpandAndAWrongCountSendsNothing()
        {
            using (var app = new App(prepare: folder =>
            {
                File.WriteAllText(Path.Combine(folder, "mine.als"), "alias hi PRIVMSG $1 :$2");
                WriteAliasList(folder, Path.Combine(folder, "mine.als"), true);
            }))
            using (var peer = new Peer("p" + app.Nick))
            {
                app.Connect();
                // The first /hi passes three words to a two-variable alias and so sends nothing.
                // The first PRIVMSG the peer then sees must come from the second /hi.
                app.TypeInStatus("/hi " + peer.Nick + " one two");
                app.TypeInStatus("/hi " + peer.Nick + " hello");
                string line = peer.WaitLine("PRIVMSG " + peer.Nick);
                // The line starts with the sender prefix ":<nick>!", which shows the app sent it.
                Assert.AreEqual(":" + app.Nick + "!", line.Substring(0, app.Nick.Length + 2));
                StringAssert.EndsWith(line, "PRIVMSG " + peer.Nick + " :hello");
            }
        }

        [TestMethod]
        public void EditorAddsChecksAndActivatesAliasFilesAndSetsTheBackground()
        {
            using (var app = new App())
            using (var peer = new Peer("p" + app.Nick))
            {
                app.Connect();
                string aliasFile = Path.Combine(app.DataFolder, "edited.als");
                string image = Path.Combine(app.DataFolder, "back.png");
                // A 4 by 4 bitmap is saved to serve as the background image file.
                new Bitmap(4, 4).Save(image);
                Ui.Post(() => app.Click("AliasesToolStripButton"));
                var editor = Ui.Dialog<EditorForm>();
                Ui.Run(() =>
                {
                    Ui.Find<TextBox>(editor, "NewPath").Text = aliasFile;
                    Ui.Find<Button>(editor, "Add").PerformClick();
                    Ui.Find<TextBox>(editor, "AliasText").Text = "alias yo PRIVMSG $1 :$2\nnot an alias";
                    Ui.Find<Button>(editor, "Save").PerformClick();
                });
                // Saving text whose second line is bad shows the parser's error in the Status
                // label and writes no file.
                Assert.AreEqual("Syntax error line 2", Ui.Run(() => Ui.Find<Label>(editor, "Status").Text));
                Assert.IsFalse(File.Exists(aliasFile));
                Ui.Run(() =>
                {
                    Ui.Find<TextBox>(editor, "AliasText").Text = "alias yo PRIVMSG $1 :$2";
                    Ui.Find<Button>(editor, "Save").PerformClick();
                    // Checking the first entry in Files marks the saved file as active. The second
                    // tab then sets the colour, image and layout of the main form's background.
                    Ui.Find<CheckedListBox>(editor, "Files").SetItemChecked(0, true);
                    editor.Controls.OfType<TabControl>().Single().SelectedIndex = 1;
                    Ui.Find<ComboBox>(editor, "BackColor").SelectedItem = "Black";
                    Ui.Find<TextBox>(editor, "ImagePath").Text = image;
                    Ui.Find<Button>(editor, "SetImage").PerformClick();
                    Ui.Find<ComboBox>(editor, "ImageLayout").SelectedItem = "Stretch";
                    editor.Close();
                });
                Assert.IsTrue(Ui.WaitFor(() => editor.IsDisposed || !editor.Visible));
                Assert.AreEqual("alias yo PRIVMSG $1 :$2", File.ReadAllText(aliasFile));
                Assert.AreEqual(Color.Black.ToArgb(), Ui.Run(() => app.Main.BackColor.ToArgb()));
                Assert.IsNotNull(Ui.Run(() => app.Main.BackgroundImage));
                Assert.AreEqual(ImageLayout.Stretch, Ui.Run(() => app.Main.BackgroundImageLayout));
                // aliaslist.xml is written after the editor's modal loop returns, on the UI thread.
                Assert.IsTrue(Ui.WaitFor(() => File.ReadAllText(Path.Combine(app.DataFolder, "aliaslist.xml")).Contains("<Active>true</Active>")));

                // The alias saved in the editor is expanded like one loaded from the folder.
                app.TypeInStatus("/yo " + peer.Nick + " fromeditor");
                StringAssert.EndsWith(peer.WaitLine("PRIVMSG " + peer.Nick), ":fromeditor");

                Ui.Post(() => app.Click("AliasesToolStripButton"));
                editor = Ui.Dialog<EditorForm>();
                Ui.Run(() =>
                {
                    // Unchecking the file makes it inactive, which is saved as false in
                    // aliaslist.xml.
                    Ui.Find<CheckedListBox>(editor, "Files").SetItemChecked(0, false);
                    editor.Close();
                });
                Assert.IsTrue(Ui.WaitFor(() => File.ReadAllText(Path.Combine(app.DataFolder, "aliaslist.xml")).Contains("<Active>false</Active>")));
                app.TypeInStatus("/yo " + peer.Nick + " gone");
                Assert.IsTrue(app.StatusShows("Warning Unknown Command: YO"), "a deactivated file's alias is no longer expanded");
            }
        }

        [TestMethod]
        public void ChannelListFillsWhileArrivingAndClosesItsButton()
        {
            using (var app = new App())
            using (var peer = new Peer("p" + app.Nick))
            {
                string channel = "#l" + app.Nick;
                peer.Send("JOIN " + channel);
                peer.Send("TOPIC " + channel + " :listed topic");
                Assert.IsNotNull(peer.WaitLine("TOPIC"));
                app.Connect();
                // The channels button asks the server for the list, and its end is reported in
                // status.
                app.Click("tsButtonChannels");
                Assert.IsTrue(app.StatusShows("End of channels list."));
                GriddedChannelList list = Ui.Run(() => app.Main.MdiChildren.OfType<GriddedChannelList>().Single());
                var row = Ui.Run(() => Ui.Find<DataGridView>(list, "ChannelGrid").Rows.Cast<DataGridViewRow>()
                    .Select(r => r.Cells[0].Value + "|" + r.Cells[1].Value + "|" + r.Cells[2].Value).ToArray());
                // Each row reads name, user count and topic, so the peer's channel gives
                // "#l<nick>|1|listed topic".
                CollectionAssert.Contains(row, channel + "|1|listed topic", string.Join(";", row));
                // InUse is false once the list has arrived in full.
                Assert.IsFalse(Ui.Run(() => list.InUse));

                Ui.Run(() => list.Close());
                // Closing the list window removes its "Channel list" side button.
                Assert.IsTrue(Ui.WaitFor(() => !app.Get<ToolStrip>("sideBarStrip").Items.Cast<ToolStripItem>().Any(i => i.Text == "Channel list")));
                app.TypeInStatus("/list");
                // A second /list adds a second end line, which gives three parts.
                Assert.IsTrue(Ui.WaitFor(() => app.Status.Split(new[] { "End of channels list." }, StringSplitOptions.None).Length == 3));
            }
        }

        [TestMethod]
        public void OptionsSaveTheNickAndTheServerList()
        {
            using (var app = new App())
            {
                Ui.Post(() => app.Click("optionsToolStripMenuItem"));
                var options = Ui.Dialog<OptionsForm>();
                Ui.Run(() =>
                {
                    // The nick is changed on the first tab. On the second tab a network and a
                    // server on port 6667 are added, and the server is then selected and edited to
                    // 6668 before OK saves everything.
                    Ui.Find<TextBox>(options, "Nick").Text = "ChangedNick";
                    options.Controls.OfType<TabControl>().Single().SelectedIndex = 1;
                    Ui.Find<TextBox>(options, "NetworkName").Text = "TestNet";
                    Ui.Find<Button>(options, "AddNetwork").PerformClick();
                    Ui.Find<TextBox>(options, "ServerName").Text = "local";
                    Ui.Find<TextBox>(options, "ServerHost").Text = "127.0.0.1";
                    Ui.Find<TextBox>(options, "ServerPort").Text = "6667";
                    Ui.Find<Button>(options, "AddServer").PerformClick();
                    Ui.Find<ListBox>(options, "Servers").SelectedIndex = 0;
                    Ui.Find<TextBox>(options, "ServerPort").Text = "6668";
                    Ui.Find<Button>(options, "EditServer").PerformClick();
                    Ui.Find<Button>(options, "OK").PerformClick();
                });
                Assert.IsTrue(Ui.WaitFor(() => app.Get<ToolStripMenuItem>("serverListToolStripMenuItem").DropDownItems.Count == 1));
                Assert.AreEqual("TestNet", Ui.Run(() => app.Get<ToolStripMenuItem>("serverListToolStripMenuItem").DropDownItems[0].Text));
                var config = new OptionsFactory(Path.Combine(app.DataFolder, "options.xml")).CurrentConfig;
                Assert.AreEqual("ChangedNick", config.NICK);
                // Saving options leaves the previous server at the test host.
                Assert.AreEqual(TestServer.Host, config.PREVSERV);
                var server = new ServerFactory(Path.Combine(app.DataFolder, "ServersList.xml")).WorkingList.Items.Single().ServerList.Single();
                Assert.AreEqual("127.0.0.1:6668", server.ServerHost + ":" + server.ServerPort);

                // toolStripButton3 opens the same options dialog, where removing the only network
                // empties the server list menu.
                Ui.Post(() => app.Click("toolStripButton3"));
                options = Ui.Dialog<OptionsForm>();
                Ui.Run(() =>
                {
                    options.Controls.OfType<TabControl>().Single().SelectedIndex = 1;
                    Ui.Find<ListBox>(options, "Networks").SelectedIndex = 0;
                    Ui.Find<Button>(options, "RemoveNetwork").PerformClick();
                    Ui.Find<Button>(options, "OK").PerformClick();
                });
                Assert.IsTrue(Ui.WaitFor(() => app.Get<ToolStripMenuItem>("serverListToolStripMenuItem").DropDownItems.Count == 0));
            }
        }

        [TestMethod]
        public void AboutShowsTheVersion()
        {
            using (var app = new App())
            {
                app.Click("aboutSoldaNexToolStripMenuItem");
                AboutForm about = Ui.Dialog<AboutForm>();
                StringAssert.Contains(Ui.Run(() => Ui.Find<Label>(about, "Version").Text), "0.5.2 Beta");
                Ui.Run(() => about.Close());
            }
        }

        [TestMethod]
        public async Task AcceptedDccOfferArrivesInTheReceivedFolder()
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint for
            // the offer.
            var sender = new TcpListener(IPAddress.Loopback, 0);
            sender.Start();
            var data = new byte[30000];
            // The fixed seed 3 gives the same 30000 bytes on every run.
            new Random(3).NextBytes(data);
            using (var app = new App())
            using (var peer = new Peer("p" + app.Nick))
            {
                app.Connect();
                app.Click("toolStripButton4");
                // toolStripButton4 reports in status that the download folder is not found.
                Assert.IsTrue(app.StatusShows("Download folder not found ..."));
                peer.Send("PRIVMSG " + app.Nick + " :\u0001DCC SEND sent.bin 2130706433 " + ((IPEndPoint)sender.LocalEndpoint).Port + " " + data.Length + "\u0001");
                // The client asks before accepting, in a form titled "DCC Send". Pressing OK there
                // makes it connect to the listener.
                Form question = Ui.Dialog<Form>(f => f.Text == "DCC Send");
                Ui.Run(() => question.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick());
                using (TcpClient client = await sender.AcceptTcpClientAsync())
                {
                    NetworkStream stream = client.GetStream();
                    stream.Write(data, 0, data.Length);
                    var ack = new byte[4];
                    int acked = 0;
                    // Each acknowledgement is four bytes, big-endian, giving the count received so
                    // far: 00 00 75 30 reads as 30000, which equals data.Length and ends the loop.
                    // A short read also ends it.
                    while (acked < data.Length && stream.Read(ack, 0, 4) == 4)
                        acked = ack[0] << 24 | ack[1] << 16 | ack[2] << 8 | ack[3];
                }
                Assert.IsTrue(Ui.WaitFor(() => app.Get<StatusStrip>("statusStrip1").Items.Cast<ToolStripItem>().Any(i => i.Text == "finished")));
                // The progress bar stands at 1000 once the transfer is finished.
                Assert.AreEqual(1000, Ui.Run(() => app.Get<ToolStripProgressBar>("toolStripProgressBar1").Value));
                // The saved file must match the sent bytes exactly.
                CollectionAssert.AreEqual(data, File.ReadAllBytes(Path.Combine(app.DataFolder, "Received", "sent.bin")));
            }
            // The listener is stopped only after the App and its peer are disposed.
            sender.Stop();
        }

        [TestMethod]
        public void WindowsAreArrangedSwitchedAndTheProgramExits()
        {
            using (var app = new App())
            using (var peer = new Peer("p" + app.Nick))
            {
                string channel = "#w" + app.Nick;
                app.Connect();
                ChanForm window = app.Join(channel);
                peer.Send("JOIN " + channel);
                Assert.IsTrue(Ui.WaitFor(() => App.Users(window).Contains(peer.Nick)));

                // toolStripButton1 brings the status window forward, and the channel's side bar
                // button switches back to the channel window.
                app.Click("toolStripButton1");
                Assert.IsTrue(Ui.WaitFor(() => app.Main.ActiveMdiChild == app.Main.MyStatus));
                Ui.Run(() => app.Get<ToolStrip>("sideBarStrip").Items.Cast<ToolStripItem>().First(i => i.Text == channel).PerformClick());
                Assert.IsTrue(Ui.WaitFor(() => app.Main.ActiveMdiChild == window));

                // Both windows are put at the same point, so a cascade or a tile must move them
                // apart.
                Ui.Run(() => { app.Main.MyStatus.Location = new Point(300, 300); window.Location = new Point(300, 300); });
                app.Click("ascaToolStripMenuItem");
                Assert.IsTrue(Ui.Run(() => app.Main.MyStatus.Location != window.Location));
                Ui.Run(() => { app.Main.MyStatus.Location = new Point(300, 300); window.Location = new Point(300, 300); });
                app.Click("tileToolStripMenuItem");
                Assert.IsTrue(Ui.Run(() => app.Main.MyStatus.Location != window.Location));

                app.Click("toolbarToolStripMenuItem");
                Assert.IsFalse(Ui.Run(() => app.Get<ToolStrip>("toolStrip1").Visible));
                app.Click("switchbarToolStripMenuItem");
                Assert.IsFalse(Ui.Run(() => app.Get<ToolStrip>("sideBarStrip").Visible));
                app.Click("switchbarToolStripMenuItem");
                // Showing the switch bar again leaves sideBarMenuStrip as its context menu.
                Assert.AreSame(app.Get<ContextMenuStrip>("sideBarMenuStrip"), Ui.Run(() => app.Get<ToolStrip>("sideBarStrip").ContextMenuStrip));
                app.Click("topToolStripMenuItem");
                Assert.AreEqual(DockStyle.Top, Ui.Run(() => app.Get<ToolStrip>("sideBarStrip").Dock));

                // The private tray icon handler is invoked through reflection with a left click,
                // which must hide the main form.
                Ui.Run(() => typeof(MainForm).GetMethod("notifyIcon1_MouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(app.Main, new object[] { app.Get<NotifyIcon>("notifyIcon1"), new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) }));
                Assert.IsFalse(Ui.Run(() => app.Main.Visible));
                Ui.Run(() => app.Main.Visible = true);

                // Exit disposes the main form and must send a QUIT line that also contains
                // "SoldaNex!".
                app.Click("exitToolStripMenuItem");
                Assert.IsTrue(Ui.WaitFor(() => app.Main.IsDisposed));
                Assert.IsNotNull(peer.WaitLine("QUIT", "SoldaNex!"));
            }
        }
    }
}
