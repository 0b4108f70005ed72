/*
 * Kick event data; the constructor takes the kicker's raw prefix, the kicked nick, the channel and
 * a reason that may be empty, in that order.
 */
using System;

namespace SoldaNex.Library.IrcParser
{
    public class EventKickArgs : EventArgs
    {
        public readonly string Chan;
        public readonly string Nick;
        public readonly string Origin;
        public readonly string Reason;

        public EventKickArgs(string _origin, string _nick, string _chan, string _reason)
        {
            Origin = _origin;
            Nick = _nick;
            Chan = _chan;
            Reason = _reason;
        }
    }
}
