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
        private static string TempFile(string name) =>
            Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "soldanex-" + Guid.NewGuid().ToString("N"))).FullName, name);

        [TestMethod]
        public void AliasFileIsParsedExpandedAndSavedBack()
        {
            string file = TempFile("aliases.txt");
            File.WriteAllText(file, "alias hi PRIVMSG $1 :$2\n/op MODE $1 +o $2");
            var factory = new AliasesFactory();
            foreach (var alias in new AliasParser(file).Dictionnary)
                factory.AddToDictionnary(alias.Key, alias.Value);

            Assert.AreEqual("PRIVMSG #C :HELLO", factory.AliasToRFC("HI", new[] { "#C", "HELLO" }));
            Assert.AreEqual("MODE #C +O BOB", factory.AliasToRFC("OP", new[] { "#C", "BOB" }));
            Assert.AreEqual(string.Empty, factory.AliasToRFC("HI", new[] { "#C" }), "a wrong argument count sends nothing");

            string xml = TempFile("aliases.xml");
            Assert.IsTrue(factory.SaveToXML(xml));
            var loaded = new AliasesFactory();
            loaded.LoadFromXML(xml);
            Assert.IsTrue(loaded.IsAlias("SERVER", out AliasDesc server) && server.Type == AliasType.Internal);
            Assert.AreEqual("PRIVMSG #C :HELLO", loaded.AliasToRFC("HI", new[] { "#C", "HELLO" }));
        }

        [TestMethod]
        public void AliasSyntaxErrorsNameTheirLine()
        {
            var parser = new AliasParser();
            parser.SetText("alias hi PRIVMSG $1 :$2\nthis is not an alias");
            var error = Assert.ThrowsExactly<SyntaxEception>(() => parser.Dictionnary);
            Assert.AreEqual("Syntax error line 2", error.Message);
            parser.SetText("alias hi A\nalias hi B");
            StringAssert.StartsWith(Assert.ThrowsExactly<SyntaxEception>(() => parser.Dictionnary).Message, "Multiple definition");
        }

        [TestMethod]
        public void OptionsFileIsCreatedFromDefaultsAndReplacedWhenUnreadable()
        {
            string file = TempFile("options.xml");
            var options = new OptionsFactory(file);
            Assert.AreEqual("SoldaNex-Nick", options.CurrentConfig.NICK);
            StringAssert.Contains(File.ReadAllText(file), "<PREVPORT>6667</PREVPORT>");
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
            Guid two = servers.WorkingList.Items[0].ServerList[1].ServerID;
            servers.EditServer("two", "localhost", 7001, net, two);
            servers.RemoveServer(servers.WorkingList.Items[0].ServerList[0].ServerID, net);
            servers.Save();

            var read = new ServerFactory(file);
            Assert.AreEqual("Net", read.GetGroup(net).NetworkName);
            Assert.AreEqual(7001, read.GetServer(two, net).ServerPort);
            Assert.AreEqual(1, read.GetGroup(net).ServerList.Count);
            read.RemoveGroup(net);
            Assert.AreEqual(0, read.WorkingList.Items.Count);
        }

        [TestMethod]
        public void UsersAreOrderedByRankThenName()
        {
            var users = new ArrayList { new IrcUser("@zed"), new IrcUser("bob"), new IrcUser("+carl"), new IrcUser("@amy"), new IrcUser("%hal"), new IrcUser("al") };
            users.Sort(new userComparer());
            CollectionAssert.AreEqual(new[] { "al", "bob", "+carl", "%hal", "@amy", "@zed" }, users.Cast<IrcUser>().Select(u => u.ToString()).ToArray());
        }

        [TestMethod]
        public void MircColourAndBoldCodesBecomeRtf()
        {
            string rtf = Ui.Run(() =>
            {
                var box = new IrcRichTextBox();
                box.CreateControl();
                box.AddRTF("a\u000304,12red\u0002bold\u0002 {x}");
                return typeof(IrcRichTextBox).GetField("exRtf", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box).ToString();
            });
            StringAssert.Contains(rtf, @"a\f1\highlight12 \cf4 red\b bold\b0  \{x\}\b0\highlight0\cf17 \par");
        }
    }
}
