/*
 * Converts raw IRC text into IrcFormatedMessage values and raises a typed event for each
 * recognised line. Parse hands the text to MsgSplitter, runs Raw2Clear on every resulting line and
 * stores the results, in order, in formated. Raw2Clear sorts a line by its leading keyword or
 * prefix, then dispatches either on the numeric reply code, after which OnNumeric is raised, or on
 * the command word, filling messages and event arguments from fixed word positions. Events are
 * invoked directly, except GlobalError, which goes through a null check, so each event a line
 * reaches needs a subscriber; otherwise the resulting NullReferenceException ends that line's
 * handling and its entry becomes the default value.
 */
using System;
using SoldaNex.Forms;
using SoldaNex.Library.Extensions;

namespace SoldaNex.Library.IrcParser
{
    /// <summary>
    /// Ce parser permet de formater les chaines RAW du protocole IRC en chaines lisibles et facilement exploitables
    /// </summary>
    public partial class IRCParser
    {
        /// <summary>
        /// Appended to several message texts so they end in a line break; the QUIT and KICK
        /// branches strip it again before raising their events.
        /// </summary>
        private static string crlf = "\r\n";

        /// <summary>
        /// One result per line of the most recent Parse call, in line order, replaced on each call;
        /// a line whose handling hit a NullReferenceException leaves a default entry.
        /// </summary>
        public IrcFormatedMessage[] formated;
        /// <summary>
        /// Kept from the latest Parse call; only its meslignes array is read.
        /// </summary>
        private MsgSplitter getliner;

        /// <summary>
        /// Démarre le parsing d'un message brut (ou non brut d'ailleurs…) des chaines
        /// </summary>
        /// <param name="monmsg">le message à parser</param>
        public void Parse(string monmsg)
        {
            // The output size matches the splitter's line count, empty lines included: for "A\r\n"
            // the second, empty line splits into one empty word, matches no branch and yields a
            // message with no fields set.
            getliner = new MsgSplitter(monmsg);
            formated = new IrcFormatedMessage[getliner.meslignes.Length];

            // Lines are converted one after another and events fire synchronously inside
            // Raw2Clear, so handlers see them in received order; an exception other than
            // NullReferenceException leaves Parse at once and the remaining entries keep their
            // default value.
            for (int c = 0; c < getliner.meslignes.Length; c++)
                formated[c] = Raw2Clear(getliner.meslignes[c]);
        }
  
        /// <summary>
        /// Returns true only when int.Parse accepts the text, so "353" and "-5" pass while
        /// "PRIVMSG", an empty string or null fail through the caught exception.
        /// </summary>
        public bool IsNumeric(string s)
        {
            try
            {
                int.Parse(s);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Parse un String pour en sortir des données exploitables
        /// </summary>
        /// <param name="msg">le message</param>
        /// <returns>une structure de donnée qui conserve type et données</returns>
        private IrcFormatedMessage Raw2Clear(string msg)
        {
            // Only NullReferenceException is caught; a line too short for the word indexes its
            // branch reads, such as an RPL_TOPIC reply with no fifth word, throws
            // IndexOutOfRangeException out of Parse.
            try
            {
                IrcFormatedMessage mess = new IrcFormatedMessage();
                // Split uses single spaces, so every word index below assumes one space between
                // fields; a double space yields an empty word and shifts the later positions.
                string[] word = msg.Split(' ');

                // PING lines fill no message fields; word[1] keeps any leading colon, so "PING
                // :abc" gives origin ":abc" and a bare "PING" gives an empty origin.
                if (msg.StartsWith("PING"))
                {
                    EventPingArgs ping = null;
                    if (word.Length > 1)
                        ping = new EventPingArgs(word[1]);
                    else
                        ping = new EventPingArgs(string.Empty);
                    OnPing(this, ping);
                }
                else if (msg.StartsWith("NOTICE AUTH"))
                {
                    // Destination and origin are fixed labels; the text comes from
                    // StringTools.Merge over the words from index 2, gets crlf appended and then
                    // loses its leading colons.
                    mess.type = IrcMessageType.Auth;
                    mess.Destination = "status";
                    mess.Origin = "serv";
                    mess.Message = StringTools.Merge(word, " ", 2) + crlf;
                    mess.Message = mess.Message.TrimStart(':');
                    OnNoticeAuth(this, mess);
                }
                else if (msg.StartsWith(":") && word != null && word.Length > 2)
                {
                    // Prefixed lines get here only with at least three words (prefix, command or
                    // code, one parameter); shorter lines and lines matching no branch return the
                    // message with no fields set.
                    int numeric;
                    // TryParse leaves numeric at 0 for any non-number, so ":n PRIVMSG me :hi" goes
                    // to the command switch further down, as would a code written "000".
                    int.TryParse(word[1], out numeric);
                    string message = string.Empty;

                    // Every numeric line is dispatched by code; codes with no case, or a case that
                    // only breaks, leave mess empty yet still reach OnNumeric after the switch.
                    if (numeric != 0)
                    {
                        switch (numeric)
                        {
                            case (int)IrcNumeric.RPL_WELCOME:
                                mess.type = IrcMessageType.WelServ;
                                // The prefix loses its colon, while the text is rebuilt word by
                                // word from index 3 with a space after each, so an RPL_WELCOME
                                // line ":srv <code> me :Welcome to net" gives Origin "srv" and
                                // Message ":Welcome to net ", colon and trailing space kept.
                                mess.Origin = word[0].TrimStart(new char[] { ':' });
                                mess.Destination = "status";
                                for (int i = 3; i < word.Length; i++)
                                {
                                    mess.Message += word[i] + " ";
                                }
                                OnWelcome(this, mess);
                                break;
                            case (int)IrcNumeric.RPL_UMODEIS:
                                break;
                            case (int)IrcNumeric.RPL_WHOISUSER:
                                mess.type = IrcMessageType.RPL_WHOISUSER;
                                // Origin is a fixed label and the text is StringTools.Merge over
                                // the words from index 3; Destination stays unset.
                                mess.Origin = "server";
                                mess.Message = StringTools.Merge(word, " ", 3);
                                OnReplyWhoisUser(this, mess);
                                break;
                            case (int)IrcNumeric.RPL_WHOISSERVER:
                                mess.type = IrcMessageType.RPL_WHOISSERVER;
                                // The fourth and fifth words become Origin and Destination; the
                                // remaining words are joined, each followed by a space.
                                mess.Origin = word[3];
                                mess.Destination = word[4];
                                for (int i = 5; i < word.Length; i++)
                                    mess.Message += word[i] + " ";
                                OnReplyWhoisServer(this, mess);
                                break;
                            case (int)IrcNumeric.RPL_WHOISOPERATOR:
                                mess.type = IrcMessageType.RPL_WHOISOPERATOR;
                                mess.Origin = word[3];
                                OnReplyIsOperator(this, mess);
                                break;
                            case (int)IrcNumeric.RPL_WHOWASUSER:
                                break;
                            // This case and the end-of-whois, whois-channels and inviting cases
                            // fill mess but raise no event of their own, so their data reaches
                            // subscribers only through OnNumeric.
                            case (int)IrcNumeric.RPL_WHOISIDLE:
                                mess.type = IrcMessageType.RPL_WHOISIDLE;
                                mess.Origin = word[3];
                                mess.Message = word[4];
                                break;
                            case (int)IrcNumeric.RPL_ENDOFWHOIS:
                                mess.type = IrcMessageType.RPL_ENDOFWHOIS;
                                mess.Origin = word[3];
                                break;
                            case (int)IrcNumeric.RPL_WHOISCHANNELS:
                                mess.type = IrcMessageType.RPL_WHOISCHANNELS;
                                mess.Origin = word[3];
                                // Each channel word loses its leading colon and gains a trailing
                                // space, so the text ends in a space.
                                for (int i = 4; i < word.Length; i++)
                                    mess.Message += word[i].TrimStart(':') + " ";
                                break;
                            case (int)IrcNumeric.RPL_LISTSTART:
                                mess.type = IrcMessageType.RPL_LISTSTART;
                                OnListStart(this, mess);
                                break;
                            case (int)IrcNumeric.RPL_LIST:
                                mess.type = IrcMessageType.RPL_LIST;
                                // The fourth and fifth words become Destination and Origin and the
                                // rest is rebuilt with leading spaces, then spaces and colons are
                                // trimmed from the front: words "me #c 5 :hi there" after the code
                                // give Destination "#c", Origin "5" and Message "hi there".
                                mess.Destination = word[3];
                                mess.Origin = word[4];
                                mess.Message = string.Empty;
                                for (int i = 5; i < word.Length; i++)
                                    mess.Message += " " + word[i];
                                mess.Message = mess.Message.TrimStart(" :".ToCharArray());
                                OnList(this, mess);
                                break;
                            case (int)IrcNumeric.RPL_LISTEND:
                                // The list end passes mess with no fields set.
                                OnListEnd(this, mess);
                                break;
                            case (int)IrcNumeric.RPL_CHANNELMODEIS:
                                break;
                            case (int)IrcNumeric.RPL_NOTOPIC:
                                // Only the channel, the fourth word, is passed, with an empty
                                // topic; mess stays empty for OnNumeric.
                                OnNoTopic(this, new EventTopicArgs(word[3], string.Empty));
                                break;
                            case (int)IrcNumeric.RPL_TOPIC:
                                mess.type = IrcMessageType.RPL_TOPIC;
                                mess.Origin = "server";
                                mess.Destination = word[3];

                                // A colon-prefixed topic is rebuilt from index 4 and the loop
                                // strips spaces and colons alternately until neither leads, so
                                // words ":a b" become "a b\r\n"; a topic without colon is a single
                                // word plus crlf, and either way the topic given to OnTopic ends
                                // in crlf.
                                if (word[4].StartsWith(":"))
                                {
                                    //Le topic est constitué de plusieurs mots
                                    for (int c = 4; c < word.Length; c++)
                                        mess.Message += " " + word[c];
                                    mess.Message += crlf;
                                    while (mess.Message.StartsWith(" ") || mess.Message.StartsWith(":"))
                                    {
                                        mess.Message = mess.Message.TrimStart(" ".ToCharArray());
                                        mess.Message = mess.Message.TrimStart(":".ToCharArray());
                                    }
                                }
                                else
                                    mess.Message = word[4] + crlf;
                                mess.Message = mess.Message.TrimStart(':');
                                OnTopic(this, new EventTopicArgs(mess.Destination, mess.Message));
                                break;
                            case (int)IrcNumeric.RPL_INVITING:
                                mess.type = IrcMessageType.RPL_INVITING;
                                mess.Origin = word[3];
                                mess.Destination = word[4];
                                break;
                            case (int)IrcNumeric.RPL_NAMREPLY:
                                mess.type = IrcMessageType.RPL_NAMREPLY;
                                mess.Origin = "server";
                                // The fifth word becomes Destination; the names are rebuilt from
                                // index 5, then one pass each trims leading spaces and colons and
                                // the loop drops trailing spaces, so words "me = #c :a b" after
                                // the code give Destination "#c" and Message "a b".
                                mess.Destination = word[4];

                                if (word[5].StartsWith(":"))
                                {
                                    for (int c = 5; c < word.Length; c++)
                                        mess.Message += " " + word[c];
                                    mess.Message += " ";
                                }
                                else
                                    mess.Message = word[5];
                                mess.Message = mess.Message.TrimStart(' ');
                                mess.Message = mess.Message.TrimStart(':');
                                while (mess.Message.EndsWith(" "))
                                    mess.Message = mess.Message.TrimEnd(' ');

                                OnNames(this, mess);
                                break;
                            case (int)IrcNumeric.RPL_ENDOFNAMES:
                                // A new empty message is passed rather than mess, and mess itself
                                // also stays empty for OnNumeric.
                                OnEndOfNames(this, new IrcFormatedMessage());
                                break;
                            case (int)IrcNumeric.RPL_BANLIST:
                                mess.type = IrcMessageType.RPL_BANLIST;
                                // The fourth and fifth words become Origin and Message; later
                                // words are dropped.
                                mess.Origin = word[3];
                                mess.Message = word[4];
                                OnBanList(this, mess);
                                break;
                            // These codes, including the bare 369, 373 and 374, all go through
                            // ParseMotd, whose result replaces mess, so OnNumeric receives the
                            // MOTD-style message as well.
                            case (int)IrcNumeric.RPL_ENDOFBANLIST:
                            case 369:
                            case (int)IrcNumeric.RPL_MOTD:
                            case 373:
                            case 374:
                            case (int)IrcNumeric.RPL_MOTDSTART:
                            case (int)IrcNumeric.RPL_ENDOFMOTD:
                                mess = ParseMotd(word);
                                OnMotd(this, mess);
                                break;
                            case (int)IrcNumeric.RPL_YOUREOPER:
                                break;
                            case (int)IrcNumeric.ERR_NOSUCHNICK:
                                // Error replies routed through OnGlobalError carry the whole raw
                                // line with only their type set, and GlobalError is raised only
                                // when it has subscribers.
                                OnGlobalError(msg, IrcMessageType.ERR_NOSUCHNICK);
                                break;
                            case (int)IrcNumeric.ERR_NOSUCHCHANNEL:
                                OnGlobalError(msg, IrcMessageType.ERR_NOSUCHCHANNEL);
                                break;
                            case 404:
                                OnGlobalError(msg, IrcMessageType.ERR_CANNOTSENDTOCHAN);
                                break;
                            case (int)IrcNumeric.ERR_WASNOSUCHNICK:
                                OnGlobalError(msg, IrcMessageType.ERR_WASNOSUCHNICK);
                                break;
                            case (int)IrcNumeric.ERR_NOORIGIN:
                                OnGlobalError(msg, IrcMessageType.ERR_NOORIGIN);
                                break;
                            case (int)IrcNumeric.ERR_NORECIPIENT:
                                OnGlobalError(msg, IrcMessageType.ERR_NORECIPIENT);
                                break;
                            case (int)IrcNumeric.ERR_NOTEXTTOSEND:
                                OnGlobalError(msg, IrcMessageType.ERR_NOTEXTTOSEND);
                                break;
                            case (int)IrcNumeric.ERR_NOTOPLEVEL:
                                OnGlobalError(msg, IrcMessageType.ERR_NOTOPLEVEL);
                                break;
                            case (int)IrcNumeric.ERR_WILDTOPLEVEL:
                                OnGlobalError(msg, IrcMessageType.ERR_WILDTOPLEVEL);
                                break;
                            case (int)IrcNumeric.ERR_UNKNOWNCOMMAND:
                                // Only the fourth word is passed, as a plain string; mess stays
                                // empty for OnNumeric.
                                OnUnknownCommand(this, word[3]);
                                break;
                            case (int)IrcNumeric.ERR_NONICKNAMEGIVEN:
                                OnGlobalError(msg, IrcMessageType.ERR_NONICKNAMEGIVEN);
                                break;
                            case (int)IrcNumeric.ERR_ERRONEUSNICKNAME:
                                OnGlobalError(msg, IrcMessageType.ERR_ERRONEUSNICKNAME);
                                break;
                            case (int)IrcNumeric.ERR_NICKNAMEINUSE:
                                mess.type = IrcMessageType.ERR_NICKNAMEINUSE;
                                // Origin here is the raw prefix with its colon, unlike the welcome
                                // case, and the text is StringTools.Merge from index 3 plus crlf.
                                mess.Origin = word[0];
                                mess.Destination = "status";
                                mess.Message = StringTools.Merge(word, " ", 3) + crlf;
                                OnNickInUse(this, mess);
                                break;
                            case (int)IrcNumeric.ERR_NICKCOLLISION:
                                OnGlobalError(msg, IrcMessageType.ERR_NICKCOLLISION);
                                break;
                            case (int)IrcNumeric.ERR_NOTONCHANNEL:
                                OnGlobalError(msg, IrcMessageType.ERR_NOTONCHANNEL);
                                break;
                            case 443:
                                break;
                            case (int)IrcNumeric.ERR_NEEDMOREPARAMS:
                                //Command needs more parameters
                                mess.type = IrcMessageType.ERR_NOTYPE;
                                // Only the fourth word is kept as Message; the rest of the reply
                                // is dropped.
                                mess.Message = word[3];
                                OnNeedMoreParms(this, mess);
                                break;
                            case (int)IrcNumeric.ERR_ALREADYREGISTRED:
                                // This and several later error cases pass mess with no fields set;
                                // the cases that set Message keep only the fourth word, and type
                                // stays unset unless a case assigns it.
                                OnAlreadyRegistered(this, mess);
                                break;
                            case (int)IrcNumeric.ERR_PASSWDMISMATCH:
                                OnPasswdMismatch(this, mess);
                                break;
                            case (int)IrcNumeric.ERR_KEYSET:
                                mess.Message = word[3];
                                OnKeyAlreadySet(this, mess);
                                break;
                            case (int)IrcNumeric.ERR_CHANNELISFULL:
                                mess.Message = word[3];
                                OnChannelIsFull(this, mess);
                                break;
                            case (int)IrcNumeric.ERR_UNKNOWNMODE:
                                mess.Message = word[3];
                                OnUnknownMode(this, mess);
                                break;
                            case (int)IrcNumeric.ERR_INVITEONLYCHAN:
                                mess.type = IrcMessageType.ERR_INVITEONLYCHAN;
                                mess.Message = word[3];
                                OnInviteOnlyChan(this, mess);
                                break;
                            case (int)IrcNumeric.ERR_BANNEDFROMCHAN:
                                mess.type = IrcMessageType.ERR_BANNEDFROMCHAN;
                                mess.Message = word[3];
                                OnBannedFromChan(this, mess);
                                break;
                            case (int)IrcNumeric.ERR_BADCHANNELKEY:
                                mess.Message = word[3];
                                OnBadChannelKey(this, mess);
                                break;
                            case (int)IrcNumeric.ERR_NOPRIVILEGES:
                                OnNoPrivileges(this, mess);
                                break;
                            case (int)IrcNumeric.ERR_CHANOPRIVSNEEDED:
                                mess.Message = word[3];
                                OnChanOpPrivNeeded(this, mess);
                                break;
                            case (int)IrcNumeric.ERR_CANTKILLSERVER:
                                OnCantKillServer(this, mess);
                                break;
                            case (int)IrcNumeric.ERR_NOOPERHOST:
                                OnNoperFromHost(this, mess);
                                break;
                            case (int)IrcNumeric.ERR_UMODEUNKNOWNFLAG:
                                OnUMODEUnknownFlags(this, mess);
                                break;
                            case (int)IrcNumeric.ERR_USERSDONTMATCH:
                                OnUserDontMatch(this, mess);
                                break;
                            case 513:
                                OnGlobalError(msg, IrcMessageType.ERR_COMP);
                                break;
                        }

                        // Reached after every numeric case, matched or not, so OnNumeric follows
                        // the code-specific event and sees mess as that case left it; it is
                        // skipped when an earlier call throws.
                        EventNumericArgs args = new EventNumericArgs(mess);
                        OnNumeric(this, args);
                    }
                    else
                    {
                        // non numeric statement
                        switch (word[1])
                        {
                            // Text is collected only when the fourth word starts with a colon;
                            // otherwise the message is just crlf, so ":n NOTICE me hi" yields
                            // "\r\n". The target word is not stored.
                            case ("NOTICE"):
                                if (word[3].StartsWith(":"))
                                {
                                    for (int c = 3; c < word.Length; c++)
                                        message += " " + word[c];
                                    message += " ";
                                }
                                message += crlf;
                                // Spaces and colons are stripped alternately until neither leads,
                                // so words ":hi there" give "hi there \r\n", keeping the space
                                // added before crlf.
                                while (message.StartsWith(" ") || message.StartsWith(":"))
                                {
                                    message = message.TrimStart(" ".ToCharArray());
                                    message = message.TrimStart(":".ToCharArray());
                                }
                                mess.type = IrcMessageType.Notice;
                                mess.Message = message;
                                mess.Origin = word[0];
                                OnNotice(this, mess);
                                break;
                            case ("MODE"):
                                string modes = string.Empty;
                                // More than four words joins everything from the fourth on, each
                                // with a trailing space, so ":n MODE #c +o bob" gives "+o bob ";
                                // with exactly four words the mode word is used alone, any leading
                                // colon kept.
                                if (word.Length > 4)
                                {

                                    for (int c = 3; c < word.Length; c++)
                                        modes += word[c] + " ";
                                }
                                else
                                    modes = word[3];
                                EventModeArgs Margs = new EventModeArgs(word[2], modes, word[0]);
                                OnMode(this, Margs);
                                break;
                            case ("JOIN"):
                                // Nick is the raw prefix with its colon; only the channel has its
                                // colon trimmed.
                                EventJoinArgs jargs = new EventJoinArgs(word[0], word[2].TrimStart(":".ToCharArray()));
                                OnJoin(this, jargs);
                                break;
                            case ("PRIVMSG"):
                                // Text is built as for NOTICE, so a message whose fourth word
                                // lacks a leading colon becomes just crlf.
                                if (word[3].StartsWith(":"))
                                {
                                    //Le message est constitué de plusieurs mots
                                    for (int c = 3; c < word.Length; c++)
                                        message += " " + word[c];
                                    message += " ";
                                }
                                message += crlf;
                                while (message.StartsWith(" ") || message.StartsWith(":"))
                                {
                                    message = message.TrimStart(" ".ToCharArray());
                                    message = message.TrimStart(":".ToCharArray());
                                }
                                if (message.StartsWith("\u0001DCC SEND") && word.Length > 8)
                                {
                                    // DCC Send => Client reçoit un transfert
                                    EventDCCArgs de = new EventDCCArgs(word[5], word[8].TrimEnd('\x1'), word[6], word[7], word[0]);
                                    OnDCC(this, de);
                                }
                                else if (message.StartsWith("\u0001"))
                                {
                                    IrcFormatedMessage cmsg = new IrcFormatedMessage();
                                    cmsg.Origin = MainForm.GetNickFromMask(word[0]);
                                    cmsg.Message = message;
                                    OnCtcp(this, cmsg);
                                }
                                else
                                {
                                    // Plain messages keep the raw prefix, colon included, as
                                    // Origin and the target word as Destination.
                                    mess.Origin = word[0];
                                    mess.type = IrcMessageType.Privmsg;
                                    mess.Destination = word[2];
                                    mess.Message = message;
                                    OnMsg(this, mess);
                                }
                                break;
                            case ("QUIT"):
                                // The reason is read from the third word on; after the leading
                                // trim, TrimEnd drops only the final CR and LF characters, so
                                // words ":bye now" give "bye now " with its trailing space, and a
                                // reason without a leading colon becomes empty.
                                if (word[2].StartsWith(":"))
                                {
                                    // plusieurs mots dans le reason
                                    for (int c = 2; c < word.Length; c++)
                                        message += " " + word[c];
                                    message += " ";
                                }
                                message += crlf;
                                while (message.StartsWith(" ") || message.StartsWith(":"))
                                {
                                    message = message.TrimStart(" ".ToCharArray());
                                    message = message.TrimStart(":".ToCharArray());
                                }
                                if (message.EndsWith(crlf)) message = message.TrimEnd(crlf.ToCharArray());
                                EventQuitArgs qargs = new EventQuitArgs(word[0], message);
                                OnQuit(this, qargs);
                                break;
                            case ("KICK"):
                                // The reason starts at the fifth word and is optional, but
                                // word[3], the kicked nick, is read regardless, so KICK needs at
                                // least four words; the channel is word[2].
                                if (word.Length > 4 && word[4].StartsWith(":"))
                                {
                                    for (int c = 4; c < word.Length; c++)
                                        message += " " + word[c];
                                    message += " ";
                                }
                                message += crlf;
                                while (message.StartsWith(" ") || message.StartsWith(":"))
                                {
                                    message = message.TrimStart(" ".ToCharArray());
                                    message = message.TrimStart(":".ToCharArray());
                                }
                                if (message.EndsWith(crlf)) message = message.TrimEnd(crlf.ToCharArray());
                                EventKickArgs kargs = new EventKickArgs(word[0], word[3], word[2], message);
                                OnKick(this, kargs);
                                break;
                            case ("PART"):
                                // The reason is always empty here, whatever the line carries.
                                EventPartArgs pargs = new EventPartArgs(word[0], word[2], string.Empty);
                                OnPart(this, pargs);
                                break;
                            case ("NICK"):
                                // The old nick is the raw prefix with its colon; the new nick has
                                // its colon trimmed.
                                EventNickArgs nargs = new EventNickArgs(word[0], word[2].TrimStart(":".ToCharArray()));
                                OnNick(this, nargs);
                                break;
                        }
                    }
                }
                // For command lines only NOTICE and plain PRIVMSG fill mess; the others report
                // through their events and return it empty.
                return mess;
            }
            catch (NullReferenceException)
            {
                // Handling stops at the first null reference, for example an event with no
                // subscriber, and the line's result becomes the default value even if an earlier
                // event already fired.
                return default(IrcFormatedMessage);
            }
        }

        /// <summary>
        /// Lines of three words or fewer give the default value with nothing set. A colon-prefixed
        /// text is rebuilt from index 3, otherwise StringTools.Merge is called from index 3; both
        /// get crlf and lose leading spaces and colons, so words ":- hello" after the target become
        /// "- hello\r\n".
        /// </summary>
        private IrcFormatedMessage ParseMotd(string[] SplittedWords)
        {
            IrcFormatedMessage mess = default(IrcFormatedMessage);
            if (SplittedWords.Length > 3)
            {
                mess.type = IrcMessageType.Motd;
                mess.Origin = SplittedWords[0].TrimStart(':');
                mess.Destination = "status";
                if (SplittedWords[3].StartsWith(":"))
                {
                    for (int c = 3; c < SplittedWords.Length; c++)
                        mess.Message += " " + SplittedWords[c];
                    mess.Message += crlf;
                }
                else
                    mess.Message = StringTools.Merge(SplittedWords, " ", 3) + crlf;
                mess.Message = mess.Message.TrimStart(new char[] { ' ', ':' });
            }
            return mess;
        }
    }
}
