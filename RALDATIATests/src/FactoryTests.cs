/*
 * Tests library pieces without a running client: alias files and their parser, the text file
 * reader, the options and server list files, the user order comparer, channel style values and the
 * mIRC-code-to-RTF conversion of IrcRichTextBox. File tests each work in a fresh temp folder. The
 * two RTF tests read the private exRtf field through reflection and check the rendered RTF as
 * text.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using IrcUser = SoldaNex.IrcUser;
using userComparer = SoldaNex.userComparer;
using SoldaNex.Controls;
using SoldaNex.Library;
using SoldaNex.Library.mircLib;

namespace RALDATIA.Tests
{
    /// <summary>The aliases, options and server list files, the user order and the mIRC rendering.</summary>
    [TestClass]
    public class FactoryTests
    {
        /// <summary>
        /// Each call makes a new folder under the temp path named "soldanex-" plus a 32-digit Guid,
        /// so no file shares a folder with another test or with an earlier run.
        /// </summary>
        private static string TempFile(string name) =>
            Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "soldanex-" + Guid.NewGuid().ToString("N"))).FullName, name);

        [TestMethod]
        public void AliasFileIsParsedExpandedAndSavedBack()
        {
            string file = TempFile("aliases.txt");
            // The three lines use two spellings of an alias, "alias name body" and "/name body".
            File.WriteAllText(file, "alias hi PRIVMSG $1 :$2\n/op MODE $1 +o $2\n/k KICK $1 $2 bye");
            var factory = new AliasesFactory();
            foreach (var alias in new AliasParser(file).Dictionnary)
                factory.AddToDictionnary(alias.Key, alias.Value);

            // Names are looked up in upper case and the result comes out upper case: the "+o" of
            // the op alias returns as "+O".
            Assert.AreEqual("PRIVMSG #C :HELLO", factory.AliasToRFC("HI", new[] { "#C", "HELLO" }));
            Assert.AreEqual("MODE #C +O BOB", factory.AliasToRFC("OP", new[] { "#C", "BOB" }));
            Assert.AreEqual("KICK #C BOB BYE", factory.AliasToRFC("K", new[] { "#C", "BOB" }), "text after the last variable is kept");
            Assert.AreEqual(string.Empty, factory.AliasToRFC("HI", new[] { "#C" }), "a wrong argument count sends nothing");

            string xml = TempFile("aliases.xml");
            Assert.IsTrue(factory.SaveToXML(xml));
            var loaded = new AliasesFactory();
            loaded.LoadFromXML(xml);
            // After reloading, the factory also holds SERVER as an internal alias, next to the
            // aliases that were saved.
            Assert.IsTrue(loaded.IsAlias("SERVER", out AliasDesc server) && server.Type == AliasType.Internal);
            Assert.AreEqual("PRIVMSG #C :HELLO", loaded.AliasToRFC("HI", new[] { "#C", "HELLO" }));
        }

        [TestMethod]
        [Timeout(20000)]
        public void AliasSyntaxErrorsNameTheirLine()
        {
            var parser = new AliasParser();
            parser.SetText("alias hi PRIVMSG $1 :$2\nthis is not an alias");
            // Reading Dictionnary does the parsing, so the error is thrown there and names the
            // first bad line, counting from 1.
            var error = Assert.ThrowsExactly<SyntaxEception>(() => parser.Dictionnary);
            Assert.AreEqual("Syntax error line 2", error.Message);
            parser.SetText("alias hi A\nalias hi B");
            // A name defined twice is refused with a "Multiple definition" message.
            StringAssert.StartsWith(Assert.ThrowsExactly<SyntaxEception>(() => parser.Dictionnary).Message, "Multiple definition");
            parser.SetText("alias greet helloeveryoneinthischannelgoodmorning!");
            Assert.AreEqual("Syntax error line 1", Assert.ThrowsExactly<SyntaxEception>(() => parser.Dictionnary).Message);
        }

        [TestMethod]
        public void AliasFileLinesAreReadAgainOverwrittenAndClosed()
        {
            string file = TempFile("aliases.txt");
            File.WriteAllText(file, "alias a JOIN $1\r\nalias b PART $1");
            var text = new TextFile(file);
            text.Open();
            // The \r\n line end is split off, which gives two lines.
            CollectionAssert.AreEqual(new[] { "alias a JOIN $1", "alias b PART $1" }, text.Lines);
            Assert.AreEqual("alias a JOIN $1", text[0], "a second read starts at the beginning");
            text.OverWrite("alias c");
            text.Close();
            Assert.AreEqual("alias c", File.ReadAllText(file));
            CollectionAssert.AreEqual(new[] { string.Empty }, text.Lines, "a closed file reads as empty");
            // Disposing a TextFile that was never opened, on a path that does not exist, must not
            // throw.
            new TextFile(TempFile("never.txt")).Dispose();
        }

        [TestMethod]
        public void OptionsFileIsCreatedFromDefaultsAndReplacedWhenUnreadable()
        {
            string file = TempFile("options.xml");
            // A missing file is created from the defaults and written out.
            var options = new OptionsFactory(file);
            Assert.AreEqual("SoldaNex-Nick", options.CurrentConfig.NICK);
            StringAssert.Contains(File.ReadAllText(file), "<PREVPORT>6667</PREVPORT>");
            // Unreadable content is replaced: the defaults come back and the file is rewritten
            // with them.
            File.WriteAllText(file, "not xml");
            Assert.AreEqual("SoldaNex-Alt", new OptionsFactory(file).CurrentConfig.ALT);
            StringAssert.Contains(File.ReadAllText(file), "<NICK>SoldaNex-Nick</NICK>");
        }

        [TestMethod]
        public void ServerListIsSavedAndReadBack()
        {
            string file = TempFile("ServersList.xml");
            var servers = new ServerFactory(file);
            servers.AddGroup("Net");
            Guid net = servers.WorkingList.Items[0].NetworkID;
            servers.AddServer("one", "127.0.0.1", 6667, net);
            servers.AddServer("two", "localhost", 7000, net);
            // The second server's ID is kept so it can still be found after the first server is
            // removed.
            Guid two = servers.WorkingList.Items[0].ServerList[1].ServerID;
            servers.EditServer("two", "localhost", 7001, net, two);
            // Removes "one", the first server, by its ID.
            servers.RemoveServer(servers.WorkingList.Items[0].ServerList[0].ServerID, net);
            servers.Save();

            var read = new ServerFactory(file);
            Assert.AreEqual("Net", read.GetGroup(net).NetworkName);
            Assert.AreEqual(7001, read.GetServer(two, net).ServerPort);
            // Only "two" is left, read back with its edited port 7001.
            Assert.AreEqual(1, read.GetGroup(net).ServerList.Count);
            read.RemoveGroup(net);
            Assert.AreEqual(0, read.WorkingList.Items.Count);
        }

        [TestMethod]
        public void UsersAreOrderedByRankThenName()
        {
            var users = new ArrayList { new IrcUser("@zed"), new IrcUser("bob"), new IrcUser("+carl"), new IrcUser("@amy"), new IrcUser("%hal"), new IrcUser("al") };
            // The order is plain, then "+", then "%", then "@", and by name within each rank, so
            // "@amy" comes before "@zed".
            users.Sort(new userComparer());
            CollectionAssert.AreEqual(new[] { "al", "bob", "+carl", "%hal", "@amy", "@zed" }, users.Cast<IrcUser>().Select(u => u.ToString()).ToArray());
            var voiced = new IrcUser("+vic");
            var opAndVoiced = new IrcUser("@ann") { IsVoiced = true };
            // A user who is both op and voiced ranks above one who is only voiced, checked in both
            // directions of the comparison.
            Assert.AreEqual("-1|1", new userComparer().Compare(voiced, opAndVoiced) + "|" + new userComparer().Compare(opAndVoiced, voiced));
        }

        [TestMethod]
        public void StyleColoursAreKeptAndSwapWithSwaps()
        {
            var style = new SoldaNex.ChannelStyle(">", "<", "(", ")", ":", true, true, false, 1, 4);
            // The last two constructor values are kept as BgColor 1 and FoColor 4.
            Assert.AreEqual("1|4", style.BgColor + "|" + style.FoColor);
            string first = "one", second = "two";
            // Three swaps leave the pair swapped once: ("one","two") becomes ("two","one"), then
            // goes back, then becomes ("two","one") again. The second call uses the fully named
            // type.
            CSharpTools.SwapWith(ref first, ref second);
            SoldaNex.Library.Extensions.CSharpTools.SwapWith(ref first, ref second);
            CSharpTools.SwapWith(ref first, ref second);
            Assert.AreEqual("two|one", first + "|" + second);
        }

        [TestMethod]
        public void MircColourAndBoldCodesBecomeRtf()
        {
            string rtf = Ui.Run(() =>
            {
                var box = new IrcRichTextBox();
                // CreateControl gives the box its window handle before any text is added.
                box.CreateControl();
                box.AddRTF("a\u000304,12red\u0002bold\u0002 {x}");
                box.AddRTF("\u0002only bold\u0002");
                return typeof(IrcRichTextBox).GetField("exRtf", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box).ToString();
            });
            StringAssert.Contains(rtf, @"a\f1\highlight12 \cf4 red\b bold\b0  \{x\}\b0\highlight0\cf17 \par");
            // A line that opens and closes bold still gets a closing \b0 at its end.
            StringAssert.Contains(rtf, @"\b only bold\b0 \b0");
        }

        [TestMethod]
        public void LongHistoryIsCutAtALineEnd()
        {
            string rtf = Ui.Run(() =>
            {
                var box = new IrcRichTextBox();
                box.CreateControl();
                // Forty lines of about 1,008 characters each make a long history.
                for (int i = 0; i < 40; i++)
                    box.AddRTF("line " + i + " " + new string('x', 1000));
                return typeof(IrcRichTextBox).GetField("exRtf", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box).ToString();
            });
            // The kept text must begin at a line boundary: \fs18\par followed directly by a whole
            // "line N x..." entry, not by a cut-off piece of one.
            StringAssert.Matches(rtf, new System.Text.RegularExpressions.Regex(@"\\fs18\\parline \d+ x"));
        }
    }
}
