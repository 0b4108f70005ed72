/*
 * Event data pairing a destination with message text; the constructor takes the destination first.
 */
using System;

namespace SoldaNex.Library.IrcParser
{
    public class AsyncDispListArgs : EventArgs
    {
        public string destination;
        public string msg;

        public AsyncDispListArgs(string dest, string m)
        {
            destination = dest;
            msg = m;
        }
    }
}
