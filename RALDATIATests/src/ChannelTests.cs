/*
 * Drives the running client through channel and private-message scenarios against a live IRC
 * server, with Peer objects acting as the other users. Each test creates an App and its peers in
 * using blocks, so all are disposed when the test ends, and builds channel and peer names from
 * app.Nick so every name is tied to this App. Peers usually act first, joining or setting a topic
 * and waiting for the server's echo, so the channel already exists with them as operator before
 * app.Connect and app.Join. The test then reads the window state back through Ui helpers and
 * App.Users, App.Shows and App.Text.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using SoldaNex;
using SoldaNex.Forms;

namespace RALDATIA.Tests
{
    /// <summary>Jobs 6 to 10 and 14: channels, private messages and commands, with other users played by peers.</summary>
    [TestClass]
    public class ChannelTests
    {
        /// <summary>
        /// Returns the side bar button whose text equals the given text, or null if there is none.
        /// Channel windows are expected to have one named after their channel.
        /// </summary>
        private static ToolStripItem SideButton(App app, string text) =>
            Ui.Run(() => app.Get<ToolStrip>("sideBarStrip").Items.Cast<ToolStripItem>().FirstOrDefault(i => i.Text == text));

        [TestMethod]
        public void JoinOpensAChannelWindowWithUsersAndTopic()
        {
            using (var app = new App())
            using (var peer = new Peer("p" + app.Nick))
            {
                string channel = "#j" + app.Nick;
                peer.Send("JOIN " + channel);
                peer.Send("TOPIC " + channel + " :the topic");
                // Waiting for the peer's own TOPIC echo makes sure the topic is set before the app
                // joins, so it comes with the join.
                Assert.IsNotNull(peer.WaitLine("TOPIC", "the topic"));
                app.Connect();
                ChanForm window = app.Join(channel);
                // Both users must be listed before the order is checked. The plain nick comes
                // first, and the peer, who created the channel and so holds operator status, is
                // shown with "@".
                Assert.IsTrue(Ui.WaitFor(() => App.Users(window).Length == 2));
                CollectionAssert.AreEqual(new[] { app.Nick, "@" + peer.Nick }, App.Users(window));
                Assert.AreEqual("the topic", Ui.Run(() => Ui.Find<TextBox>(window, "Topic").Text));
                Assert.IsNotNull(SideButton(app, channel));

                // Side bar Join ... > Other Channel... asks for the channel in an input box.
                Ui.Post(() => app.Get<ToolStripMenuItem>("otherChannelToolStripMenuItem").PerformClick());
                // The click was posted so that the input box it opens can be taken here by
                // Ui.Dialog.
                var input = Ui.Dialog<InputBoxForm>();
                Ui.Run(() => { Ui.Find<TextBox>(input, "Input").Text = channel + "b"; Ui.Find<Button>(input, "OK").PerformClick(); });
                // The typed text becomes the channel to join: a ChanForm whose nom is "#j<nick>b"
                // must appear among the MDI children.
                Assert.IsTrue(Ui.WaitFor(() => app.Main.MdiChildren.OfType<ChanForm>().Any(f => f.nom == channel + "b")));
            }
        }

        [TestMethod]
        public void LinesAreSentShownAndSignalledInInactiveWindows()
        {
            using (var app = new App())
            using (var peer = new Peer("p" + app.Nick))
            {
                string channel = "#t" + app.Nick;
                peer.Send("JOIN " + channel);
                app.Connect();
                ChanForm window = app.Join(channel);
                // A typed line must reach the server as a PRIVMSG to the channel and also be shown
                // locally with the app's own nick.
                Ui.Run(() => Ui.Type(Ui.Find<TextBox>(window, "InputBox"), "hello from me"));
                Assert.IsNotNull(peer.WaitLine("PRIVMSG " + channel + " :hello from me"));
                Assert.IsTrue(App.Shows(window, app.Nick));
                Assert.IsTrue(App.Shows(window, "hello from me"));

                // Activating the status window leaves the channel window inactive, which is what
                // turns its side button red when the next message arrives.
                Ui.Run(() => app.Main.MyStatus.Activate());
                peer.Send("PRIVMSG " + channel + " :\u000304coloured\u0003 words");
                Assert.IsTrue(App.Shows(window, "coloured words"));
                // The sender's nick appears between ">" and "<" in the window text.
                Assert.IsTrue(App.Text(window).Contains(">" + peer.Nick + "<"));
                Assert.AreEqual(Color.Red, Ui.Run(() => SideButton(app, channel).ForeColor));
                Ui.Run(() => window.Activate());
                // Bringing the window forward resets its button to black.
                Assert.IsTrue(Ui.WaitFor(() => SideButton(app, channel).ForeColor == Color.Black));

                peer.Send("PRIVMSG " + channel + " :\u00032navy two\u0003 plain");
                Assert.IsTrue(App.Shows(window, "navy two plain"));
                // Sending must still work after a coloured line has been shown.
                Ui.Run(() => Ui.Type(Ui.Find<TextBox>(window, "InputBox"), "after navy"));
                Assert.IsNotNull(peer.WaitLine("PRIVMSG " + channel + " :after navy"));
                Assert.IsTrue(App.Shows(window, "after navy"));
            }
        }

        [TestMethod]
        public void OthersEventsUpdateTheUserList()
        {
            using (var app = new App())
            using (var op = new Peer("o" + app.Nick))
            using (var other = new Peer("q" + app.Nick))
            {
                string channel = "#e" + app.Nick;
                op.Send("JOIN " + channel);
                // The 366 numeric ends the server's names reply, so seeing it means the op peer
                // has joined and holds the channel before the app arrives.
                Assert.IsNotNull(op.WaitLine(" 366 "));
                app.Connect();
                ChanForm window = app.Join(channel);

                other.Send("JOIN " + channel);
                Assert.IsTrue(Ui.WaitFor(() => App.Users(window).Contains(other.Nick)));
                Assert.IsTrue(App.Shows(window, other.Nick + " has joined"));
                op.Send("MODE " + channel + " +v " + other.Nick);
                // Prefixes follow the highest mode held: +v gives "+", +o gives "@", and after -o
                // the kept voice shows "+" again. +h and -h likewise go to "%" and back to "+".
                Assert.IsTrue(Ui.WaitFor(() => App.Users(window).Contains("+" + other.Nick)));
                op.Send("MODE " + channel + " +o " + other.Nick);
                Assert.IsTrue(Ui.WaitFor(() => App.Users(window).Contains("@" + other.Nick)));
                op.Send("MODE " + channel + " -o " + other.Nick);
                Assert.IsTrue(Ui.WaitFor(() => App.Users(window).Contains("+" + other.Nick)));
                op.Send("MODE " + channel + " +h " + other.Nick);
                Assert.IsTrue(Ui.WaitFor(() => App.Users(window).Contains("%" + other.Nick)));
                op.Send("MODE " + channel + " -h " + other.Nick);
                Assert.IsTrue(Ui.WaitFor(() => App.Users(window).Contains("+" + other.Nick)));
                Assert.IsTrue(App.Shows(window, "sets mode -o " + other.Nick));
                // A nick change keeps the user's prefix, so the renamed voiced user is listed as
                // "+r<nick>".
                other.Send("NICK r" + app.Nick);
                Assert.IsTrue(Ui.WaitFor(() => App.Users(window).Contains("+r" + app.Nick)));
                Assert.IsTrue(App.Shows(window, other.Nick + " is now known as r" + app.Nick));
                op.Send("KICK " + channel + " r" + app.Nick + " :out you go");
                // Matching by suffix catches the nick with any prefix, so no rank of the kicked
                // user can hide it.
                Assert.IsTrue(Ui.WaitFor(() => !App.Users(window).Any(u => u.EndsWith("r" + app.Nick))));
                // The check ends after the kick reason, "(out you go".
                Assert.IsTrue(App.Shows(window, "r" + app.Nick + " was kicked by " + op.Nick + " (out you go"));
                other.Send("JOIN " + channel);
                // A rejoin starts without any prefix, so the plain nick is listed.
                Assert.IsTrue(Ui.WaitFor(() => App.Users(window).Contains("r" + app.Nick)));
                other.Send("QUIT :gone home");
                Assert.IsTrue(App.Shows(window, "r" + app.Nick + " has quit (\"gone home\""));
                // There is no wait here: the user must already be gone by the time the quit
                // message is shown.
                Assert.IsFalse(App.Users(window).Contains("r" + app.Nick));
                op.Send("PART " + channel);
                // After the op parts, only the app's own nick remains, compared as the whole list.
                Assert.IsTrue(Ui.WaitFor(() => App.Users(window).SequenceEqual(new[] { app.Nick })));
                Assert.IsTrue(App.Shows(window, op.Nick + " has left"));
            }
        }

        [TestMethod]
        public void OpOnlyModeIsRefusedInTheChannelAndBeingKickedIsShownAsKickedMe()
        {
            using (var app = new App())
            using (var op = new Peer("o" + app.Nick))
            {
                string channel = "#k" + app.Nick;
                op.Send("JOIN " + channel);
                Assert.IsNotNull(op.WaitLine(" 366 "));
                app.Connect();
                ChanForm window = app.Join(channel);
                // The app joined as a plain user, so this /mode +o is refused, and the refusal
                // must be shown in the channel window.
                Ui.Run(() => Ui.Type(Ui.Find<TextBox>(window, "InputBox"), "/mode " + channel + " +o " + app.Nick));
                Assert.IsTrue(App.Shows(window, "You're not a channel operator"));
                op.Send("KICK " + channel + " " + app.Nick + " :bye you");
                // A kick of the app's own nick is worded "You were kicked from ... by ...", not as
                // another user's kick.
                Assert.IsTrue(App.Shows(window, "You were kicked from " + channel + " by " + op.Nick + " (bye you"));
            }
        }

        [TestMethod]
        public void PrivateMessagesOpenAWindowAndRepliesGoToTheSender()
        {
            using (var app = new App())
            using (var peer = new Peer("p" + app.Nick))
            {
                app.Connect();
                peer.Send("PRIVMSG " + app.Nick + " :psst");
                // No private window exists until the first message arrives.
                // app.Window<PrivateForm> finds it by the sender's nick.
                Assert.IsTrue(Ui.WaitFor(() => app.Window<PrivateForm>(peer.Nick) != null));
                PrivateForm window = app.Window<PrivateForm>(peer.Nick);
                Assert.IsTrue(App.Shows(window, "psst"));
                Ui.Run(() => Ui.Type(Ui.Find<TextBox>(window, "InputBox"), "hi back"));
                // The reply is addressed to the peer, the window's other party.
                Assert.IsNotNull(peer.WaitLine("PRIVMSG " + peer.Nick + " :hi back"));
                Assert.IsTrue(App.Shows(window, "hi back"));
            }
        }

        [TestMethod]
        public void TypedCommandsReachTheServerAsTheirLines()
        {
            using (var app = new App())
            using (var peer = new Peer("p" + app.Nick))
            {
                string channel = "#c" + app.Nick;
                app.Connect();
                // Here the app creates the channel and the peer joins after it, so the peer is a
                // plain user whom the /kick below can remove.
                ChanForm window = app.Join(channel);
                peer.Send("JOIN " + channel);
                Assert.IsTrue(Ui.WaitFor(() => App.Users(window).Contains(peer.Nick)));
                // The input box is looked up once and reused for every command.
                TextBox input = Ui.Run(() => Ui.Find<TextBox>(window, "InputBox"));

                // /topic with no channel argument applies to the window's channel.
                Ui.Run(() => Ui.Type(input, "/topic a new topic"));
                Assert.IsNotNull(peer.WaitLine("TOPIC " + channel + " :a new topic"));
                Ui.Run(() => Ui.Type(input, "/me waves"));
                Assert.IsNotNull(peer.WaitLine("PRIVMSG " + channel + " :\u0001ACTION waves\u0001"));
                // /raw passes the rest of the line to the server as typed.
                Ui.Run(() => Ui.Type(input, "/raw PRIVMSG " + peer.Nick + " :raw line"));
                Assert.IsNotNull(peer.WaitLine("PRIVMSG " + peer.Nick + " :raw line"));
                // /backcolor changes the text area's background colour.
                Ui.Run(() => Ui.Type(input, "/backcolor black"));
                Assert.AreEqual(Color.Black, Ui.Run(() => Ui.Find<RichTextBox>(window, "TextArea").BackColor));
                // All the words after the nick, "go away now", become the kick reason after a
                // colon.
                Ui.Run(() => Ui.Type(input, "/kick " + peer.Nick + " go away now"));
                Assert.IsNotNull(peer.WaitLine("KICK " + channel + " " + peer.Nick + " :go away now"));
                // /part with no argument leaves the window's own channel, shown as the app's own
                // leave line.
                Ui.Run(() => Ui.Type(input, "/part"));
                Assert.IsTrue(Ui.WaitFor(() => App.Text(window).Contains(app.Nick + " has left")));

                // The status window has no target for plain text, so it refuses it with a message.
                app.TypeInStatus("just text");
                Assert.IsTrue(app.StatusShows("Cannot Send Message In Status"));
                app.TypeInStatus("/whois " + peer.Nick);
                Assert.IsTrue(app.StatusShows("Whois Reply: " + peer.Nick));
                // The status title ends with the current nick in brackets, so it must change to
                // "[n<nick>]".
                app.TypeInStatus("/nick n" + app.Nick);
                Assert.IsTrue(Ui.WaitFor(() => app.Main.MyStatus.Text.EndsWith("[n" + app.Nick + "]")));
            }
        }

        [TestMethod]
        public void ChannelInformationShowsBansAndLiftsThem()
        {
            using (var app = new App())
            using (var op = new Peer("o" + app.Nick))
            {
                string channel = "#i" + app.Nick;
                op.Send("JOIN " + channel);
                op.Send("TOPIC " + channel + " :info topic");
                Assert.IsNotNull(op.WaitLine("TOPIC"));
                app.Connect();
                ChanForm window = app.Join(channel);
                // The app is made operator and the test waits for its "@" before the info window
                // is opened.
                op.Send("MODE " + channel + " +o " + app.Nick);
                Assert.IsTrue(Ui.WaitFor(() => App.Users(window).Contains("@" + app.Nick)));
                op.Send("MODE " + channel + " +b bad!*@*");
                // Waiting for the op's own MODE echo makes sure the ban exists before the info
                // window is opened.
                Assert.IsNotNull(op.WaitLine("MODE " + channel + " +b bad!*@*"));

                // The InfoButton sits on the window's single tool strip and opens a ChanInfoForm
                // as an MDI child.
                Ui.Run(() => window.Controls.OfType<ToolStrip>().Single().Items["InfoButton"].PerformClick());
                ChanInfoForm info = Ui.Run(() => app.Main.MdiChildren.OfType<ChanInfoForm>().Single());
                Assert.AreEqual("info topic", Ui.Run(() => Ui.Find<TextBox>(info, "txtTopic").Text));
                CheckedListBox bans = Ui.Run(() => Ui.Find<CheckedListBox>(info, "checkedListBox1"));
                // The ban list fills after the window has opened, which is why the test waits for
                // it.
                Assert.IsTrue(Ui.WaitFor(() => bans.Items.Contains("bad!*@*")));
                // Checking the first entry and pressing unban must send MODE -b with the same
                // mask.
                Ui.Run(() => { bans.SetItemChecked(0, true); Ui.Find<Button>(info, "btnUnban").PerformClick(); });
                Assert.IsNotNull(op.WaitLine("MODE " + channel + " -b bad!*@*"));

                op.Send("MODE " + channel + " +I friend!*@*");
                Assert.IsNotNull(op.WaitLine("MODE " + channel + " +I friend!*@*"));
                Ui.Run(() =>
                {
                    // Invites are on the second tab. Here the mask is added to the list already
                    // checked and is then removed, which must send MODE -I.
                    Ui.Find<TabControl>(info, "tabControl1").SelectedIndex = 1;
                    CheckedListBox invites = Ui.Find<CheckedListBox>(info, "checkedListBox2");
                    invites.Items.Add("friend!*@*", true);
                    Ui.Find<Button>(info, "btnRemoveInvite").PerformClick();
                });
                Assert.IsNotNull(op.WaitLine("MODE " + channel + " -I friend!*@*"));

                // SetModes pairs the parameters with the parameter modes in order: for "+ntkl" and
                // "sesame 50", k takes "sesame" and l takes "50", and the n flag must check
                // chkNoExMsg.
                Ui.Run(() => info.SetModes("+ntkl", "sesame 50"));
                Assert.AreEqual("sesame|50|True", Ui.Run(() => Ui.Find<TextBox>(info, "txtKey").Text + "|" + Ui.Find<TextBox>(info, "txtLimit").Text + "|" + Ui.Find<CheckBox>(info, "chkNoExMsg").Checked));
                // A mode string without k and l must uncheck both boxes again.
                Ui.Run(() => info.SetModes("+nt", ""));
                Assert.AreEqual("False|False", Ui.Run(() => Ui.Find<CheckBox>(info, "chkKey").Checked + "|" + Ui.Find<CheckBox>(info, "chkLimit").Checked));
            }
        }
    }
}
