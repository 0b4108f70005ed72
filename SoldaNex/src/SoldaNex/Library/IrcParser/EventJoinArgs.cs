/*
 * Join event data; the parser fills Nick with the raw sender prefix and Chan with the channel
 * minus its leading colon.
 */
using System;

namespace SoldaNex.Library.IrcParser
{
    public class EventJoinArgs : EventArgs
    {
        public readonly string Chan;
        public readonly string Nick;

        public EventJoinArgs(string _nick, string _chan)
        {
            Nick = _nick;
            Chan = _chan;
        }
    }
}
