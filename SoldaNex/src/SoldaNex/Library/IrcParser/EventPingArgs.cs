/*
 * Holds the token after PING, leading colon kept, or an empty string.
 */
using System;

namespace SoldaNex.Library.IrcParser
{
    public class EventPingArgs : EventArgs
    {
        public readonly string Origin;

        public EventPingArgs(string _ori)
        {
            Origin = _ori;
        }
    }
}
