/*
 * Declares the delegates and events through which IRCParser reports each parsed line, together
 * with the helper that raises error replies. Raw2Clear invokes most of these events directly with
 * the parser as sender, so a line that reaches an event with no subscriber throws inside the
 * parser; GlobalError alone is raised through OnGlobalError, which checks for subscribers first.
 * Handlers run synchronously during Parse, in line order.
 */
using System;

namespace SoldaNex.Library.IrcParser
{
    partial class IRCParser
    {
        public delegate void EventWelcomeMsgHandler(object sender, IrcFormatedMessage Message);

        /// <summary>
        /// Gets the server name without its colon and the text rebuilt from the fourth word,
        /// leading colon and trailing space kept.
        /// </summary>
        public event EventWelcomeMsgHandler OnWelcome;

        public delegate void EventMotdHanderl(object sender, IrcFormatedMessage Message);

        /// <summary>
        /// Raised for every code routed to ParseMotd with its result, which is the default value
        /// for lines of three words or fewer.
        /// </summary>
        public event EventMotdHanderl OnMotd;

        public delegate void EventNoticeHandler(object sender, IrcFormatedMessage Message);

        /// <summary>
        /// Origin keeps the raw prefix with its colon; Destination is left unset and the text ends
        /// in crlf.
        /// </summary>
        public event EventNoticeHandler OnNotice;

        public delegate void EventModeHandler(object sender, EventModeArgs e);

        public event EventModeHandler OnMode;

        public delegate void EventJoinHandler(object sender, EventJoinArgs e);

        /// <summary>
        /// Nick is the raw prefix, not a bare nickname.
        /// </summary>
        public event EventJoinHandler OnJoin;

        public delegate void EventPrivMsgHandler(object sender, IrcFormatedMessage Message);

        public event EventPrivMsgHandler OnMsg;

        public delegate void EventQuitHandler(object sender, EventQuitArgs e);

        public event EventQuitHandler OnQuit;

        public delegate void EventKickHanlder(object sender, EventKickArgs e);

        public event EventKickHanlder OnKick;

        public delegate void EventPartHandler(object sender, EventPartArgs e);

        public event EventPartHandler OnPart;

        public delegate void EventNickHandler(object sender, EventNickArgs e);

        public event EventNickHandler OnNick;

        public delegate void EventDCCHandler(object sender, EventDCCArgs e);

        public event EventDCCHandler OnDCC;

        public delegate void EventPingHandler(object sender, EventPingArgs e);

        /// <summary>
        /// Raised before any other handling of a PING line; the parser itself sends nothing back.
        /// </summary>
        public event EventPingHandler OnPing;

        public delegate void EventRplWhoisUserHandler(object sender, IrcFormatedMessage Message);

        public event EventRplWhoisUserHandler OnReplyWhoisUser;

        public delegate void EventRplWhoisServHandler(object sender, IrcFormatedMessage Message);

        public event EventRplWhoisServHandler OnReplyWhoisServer;

        public delegate void EventRplWhowasUserHandler(object sender, EventArgs e);

        public event EventRplWhowasUserHandler OnReplyWhowasUser;

        public delegate void EventRplWhoisOperHandler(object sender, IrcFormatedMessage Message);

        public event EventRplWhoisOperHandler OnReplyIsOperator;

        public delegate void EventRplIdleHandler(object sender, EventArgs e);

        public delegate void EventRplEndWhoisHandler(object sender, EventArgs e);

        public delegate void EventRplWhoisChanHandler(object sender, EventArgs e);

        public delegate void EventRplChannelModeHandler(object sender, EventArgs e);

        public delegate void EventRplModeHandler(object sender, EventArgs e);

        public delegate void EventRplNoTopicHandler(object sender, EventArgs e);

        public delegate void EventRplListStartHandler(object sender, IrcFormatedMessage Message);

        public event EventRplListStartHandler OnListStart;

        public delegate void EventRplListHandler(object sender, IrcFormatedMessage Message);

        public event EventRplListHandler OnList;

        public delegate void EventRplListEndHandler(object sender, IrcFormatedMessage Message);

        public event EventRplListEndHandler OnListEnd;

        public delegate void EventNumericRplHandler(object sender, EventNumericArgs e);

        /// <summary>
        /// Follows the code-specific event for each numeric line, including codes with no case,
        /// unless an earlier call threw.
        /// </summary>
        public event EventNumericRplHandler OnNumeric;

        public delegate void EventNoticeAuthHandler(object sender, IrcFormatedMessage Message);

        public event EventNoticeAuthHandler OnNoticeAuth;

        public delegate void EventRplNames(object sender, IrcFormatedMessage Message);

        /// <summary>
        /// Receives the channel as Destination and the names text with leading space and colon and
        /// trailing spaces trimmed.
        /// </summary>
        public event EventRplNames OnNames;

        public delegate void EventRplEndOfNames(object sender, IrcFormatedMessage Message);

        public event EventRplEndOfNames OnEndOfNames;

        public delegate void EventRplBanList(object sender, IrcFormatedMessage Message);

        public event EventRplBanList OnBanList;

        public delegate void EventRplTopicHandler(object sender, EventTopicArgs e);

        /// <summary>
        /// The topic still ends in crlf.
        /// </summary>
        public event EventRplTopicHandler OnTopic;

        public delegate void EventRplNoTopic(object sender, EventTopicArgs TopicArgs);

        /// <summary>
        /// The topic argument is always empty.
        /// </summary>
        public event EventRplNoTopic OnNoTopic;

        public delegate void EventErrUnknownCommand(object sender, string Command);

        /// <summary>
        /// Gets only the fourth word of the reply.
        /// </summary>
        public event EventErrUnknownCommand OnUnknownCommand;

        public delegate void EventNickInUseHandler(object sender, IrcFormatedMessage Message);

        public event EventNickInUseHandler OnNickInUse;

        public delegate void EventNotOnChannelHandler(object sender, IrcFormatedMessage Message);

        public delegate void EventErrNeedMoreParams(object sender, IrcFormatedMessage Message);

        public delegate void EventErrAlreadyRegistered(object sender, IrcFormatedMessage Message);

        public delegate void EventErrNoperMForHost(object sender, IrcFormatedMessage Message);

        public delegate void EventErrPwdMissMatch(object sender, IrcFormatedMessage Message);

        /// <summary>
        /// Shared by the error events below; depending on the code the message is empty, holds only
        /// the fourth word, or, for GlobalError, the whole raw line.
        /// </summary>
        public delegate void EventIrcErrReply(object sender, IrcFormatedMessage Message);

        public event EventIrcErrReply OnNeedMoreParms;

        public event EventIrcErrReply OnAlreadyRegistered;

        public event EventIrcErrReply OnNoperMFromHost;

        public event EventIrcErrReply OnPasswdMismatch;

        public event EventIrcErrReply OnBannedFromServer;

        public event EventIrcErrReply OnKeyAlreadySet;

        public event EventIrcErrReply OnChannelIsFull;

        public event EventIrcErrReply OnUnknownMode;

        public event EventIrcErrReply OnInviteOnlyChan;

        public event EventIrcErrReply OnBannedFromChan;

        public event EventIrcErrReply OnBadChannelKey;

        public event EventIrcErrReply OnNoPrivileges;

        public event EventIrcErrReply OnChanOpPrivNeeded;

        public event EventIrcErrReply OnCantKillServer;

        public event EventIrcErrReply OnNoperFromHost;

        public event EventIrcErrReply OnUMODEUnknownFlags;

        public event EventIrcErrReply OnUserDontMatch;


        public event EventIrcErrReply GlobalError;

        /// <summary>
        /// Builds a fresh message holding only the type and the raw line and raises GlobalError
        /// only when it has subscribers; being virtual, a subclass can replace this step.
        /// </summary>
        protected virtual void OnGlobalError(string rawMessage, IrcMessageType messageType)
        {
            IrcFormatedMessage mess = default(IrcFormatedMessage);
            mess.type = messageType;
            mess.Message = rawMessage;

            if (GlobalError != null)
            {
                GlobalError(this, mess);
            }
        }

        public delegate void EventCtcpHandler(object sender, IrcFormatedMessage Message);

        public event EventCtcpHandler OnCtcp;
    }
}
