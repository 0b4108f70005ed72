/*
 * Nick change data; OldNick gets the raw prefix with its colon, NewNick the bare new name.
 */
using System;

namespace SoldaNex.Library.IrcParser
{
    public class EventNickArgs : EventArgs
    {
        public readonly string NewNick;
        public readonly string OldNick;

        public EventNickArgs(string _OldNick, string _NewNick)
        {
            OldNick = _OldNick;
            NewNick = _NewNick;
        }
    }
}
