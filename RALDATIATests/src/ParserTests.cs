/*
 * Feeds raw server text to IRCParser and records each raised event as a pipe-joined string, then
 * compares the whole list in order. Parser() builds a new parser subscribed to every event it
 * checks, but all parsers write to the test instance's one list. A test that builds two parsers
 * therefore gets their events in a single sequence. MSTest makes a new instance for each test
 * method, so the list starts empty every time. OnNumeric gets an empty handler, so numerics raise
 * it without being recorded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using SoldaNex.Library;
using SoldaNex.Library.IrcParser;

namespace RALDATIA.Tests
{
    /// <summary>IRCParser turning server lines into events and values.</summary>
    [TestClass]
    public class ParserTests
    {
        /// <summary>
        /// The order of entries is the order the events were raised.
        /// </summary>
        private readonly List<string> _events = new List<string>();

        private IRCParser Parser()
        {
            var p = new IRCParser();
            p.OnWelcome += (s, m) => _events.Add("welcome|" + m.Message);
            // Only some messages are trimmed. Entries without TrimEnd, such as welcome, keep the
            // parser's trailing space in the expected strings.
            p.OnMotd += (s, m) => _events.Add("motd|" + m.Message.TrimEnd());
            p.OnPing += (s, e) => _events.Add("ping|" + e.Origin);
            p.OnNames += (s, m) => _events.Add("names|" + m.Destination + "|" + m.Message);
            p.OnTopic += (s, e) => _events.Add("topic|" + e.ChannelName + "|" + e.Topic.TrimEnd());
            p.OnListStart += (s, m) => _events.Add("liststart");
            p.OnList += (s, m) => _events.Add("list|" + m.Destination + "|" + m.Origin + "|" + m.Message);
            p.OnListEnd += (s, m) => _events.Add("listend");
            p.OnBanList += (s, m) => _events.Add("ban|" + m.Origin + "|" + m.Message);
            p.GlobalError += (s, m) => _events.Add("error|" + m.type);
            p.OnNickInUse += (s, m) => _events.Add("inuse|" + m.Message.TrimEnd());
            p.OnUnknownCommand += (s, c) => _events.Add("unknown|" + c);
            p.OnJoin += (s, e) => _events.Add("join|" + e.Nick + "|" + e.Chan);
            p.OnPart += (s, e) => _events.Add("part|" + e.Nick + "|" + e.Chan);
            p.OnQuit += (s, e) => _events.Add("quit|" + e.Nick + "|" + e.Reason);
            p.OnKick += (s, e) => _events.Add("kick|" + e.Origin + "|" + e.Chan + "|" + e.Nick + "|" + e.Reason);
            p.OnNick += (s, e) => _events.Add("nick|" + e.OldNick + "|" + e.NewNick);
            p.OnMode += (s, e) => _events.Add("mode|" + e.Origin + "|" + e.Destination + "|" + e.Modes.TrimEnd());
            p.OnMsg += (s, m) => _events.Add("msg|" + m.Origin + "|" + m.Destination + "|" + m.Message.TrimEnd());
            p.OnNotice += (s, m) => _events.Add("notice|" + m.Origin + "|" + m.Message.TrimEnd());
            p.OnCtcp += (s, m) => _events.Add("ctcp|" + m.Origin + "|" + m.Message.TrimEnd());
            p.OnDCC += (s, e) => _events.Add("dcc|" + e.FileName + "|" + e.Address + "|" + e.Port + "|" + e.Size);
            p.OnNumeric += (s, e) => { };
            return p;
        }

        [TestMethod]
        public void RepliesAndErrorsBecomeTheirEvents()
        {
            // The final empty string adds a trailing CRLF, so the last line ends like the others.
            Parser().Parse(string.Join("\r\n",
                ":srv 001 me :Welcome to the net me!u@h",
                ":srv 372 me :- the motd",
                "PING :srv",
                ":srv 353 me = #c :@op +voice plain",
                ":srv 332 me #c :the topic here",
                ":srv 321 me Channel :Users  Name",
                ":srv 322 me #c 3 :the topic",
                ":srv 323 me :End of LIST",
                ":srv 367 me #c bad!*@* op 123",
                ":srv 401 me ghost :No such nick",
                ":srv 433 * me :Nickname already in use",
                ":srv 421 me FOO :Unknown command",
                ":srv 366 me #c :End of NAMES list",
                ":srv 368 me #c :End of channel ban list",
                "") );
            // Fourteen lines give thirteen entries, because 366 records nothing. Welcome keeps its
            // leading colon. A list entry carries the user count 3 as Origin, and a ban entry
            // drops the setter and time. Error 401 yields its message type, and 421 yields only
            // the command name.
            CollectionAssert.AreEqual(new[]
            {
                "welcome|:Welcome to the net me!u@h ", "motd|- the motd", "ping|:srv", "names|#c|@op +voice plain",
                "topic|#c|the topic here", "liststart", "list|#c|3|the topic", "listend", "ban|#c|bad!*@*",
                "error|" + IrcMessageType.ERR_NOSUCHNICK, "inuse|me :Nickname already in use", "unknown|FOO",
                "motd|#c :End of channel ban list"
            }, _events);
        }

        [TestMethod]
        public void TextWithoutCrlfIsParsedLineByLine()
        {
            // A line without a line ending is still parsed, and a bare LF splits lines too; both
            // parsers append to the same list.
            Parser().Parse(":srv 001 me :Welcome");
            Parser().Parse("PING :a\nPING :b");
            CollectionAssert.AreEqual(new[] { "welcome|:Welcome ", "ping|:a", "ping|:b" }, _events);
        }

        [TestMethod]
        public void UserEventsCarryTheirValues()
        {
            Parser().Parse(string.Join("\r\n",
                ":bob!u@h JOIN :#c",
                ":bob!u@h PART #c",
                ":bob!u@h QUIT :gone home",
                ":op!u@h KICK #c bob :go away",
                ":op!u@h KICK #c bob",
                ":bob!u@h NICK :robert",
                ":op!u@h MODE #c +o bob",
                ":bob!u@h PRIVMSG #c :hello \u000304red",
                ":srv NOTICE me :a notice",
                ":bob!u@h PRIVMSG me :\u0001VERSION\u0001",
                ":bob!u@h PRIVMSG me :\u0001DCC SEND file.txt 2130706433 5000 42\u0001",
                ""));
            CollectionAssert.AreEqual(new[]
            {
                "join|:bob!u@h|#c", "part|:bob!u@h|#c", "quit|:bob!u@h|gone home ", "kick|:op!u@h|#c|bob|go away ", "kick|:op!u@h|#c|bob|",
                "nick|:bob!u@h|robert", "mode|:op!u@h|#c|+o bob", "msg|:bob!u@h|#c|hello \u000304red", "notice|:srv|a notice",
                "ctcp|bob|\u0001VERSION\u0001", "dcc|file.txt|2130706433|5000|42"
            }, _events);
        }
    }
}
