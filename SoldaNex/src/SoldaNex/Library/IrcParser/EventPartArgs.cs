/*
 * Part event data; the parser fills Nick with the raw sender prefix and always passes an empty
 * reason.
 */
using System;

namespace SoldaNex.Library.IrcParser
{
    public class EventPartArgs : EventArgs
    {
        public readonly string Chan;
        public readonly string Nick;
        public readonly string Reason;

        public EventPartArgs(string _nick, string _chan, string _reason)
        {
            Nick = _nick;
            Chan = _chan;
            Reason = _reason;
        }
    }
}
