/*
 * Quit data: the raw sender prefix and the reason with its trailing CR and LF removed.
 */
using System;

namespace SoldaNex.Library.IrcParser
{
    public class EventQuitArgs : EventArgs
    {
        public readonly string Nick;
        public readonly string Reason;

        public EventQuitArgs(string _nick, string _reason)
        {
            Nick = _nick;
            Reason = _reason;
        }
    }
}
