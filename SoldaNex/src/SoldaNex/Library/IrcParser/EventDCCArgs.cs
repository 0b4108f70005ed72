/*
 * Carries the fields of an incoming DCC SEND offer as raw, unparsed strings; the constructor order
 * is file name, size, address, port, then the sender's raw prefix.
 */
using System;

namespace SoldaNex.Library.IrcParser
{
    public class EventDCCArgs : EventArgs
    {
        public readonly string Address;
        public readonly string FileName;
        public readonly string Origin;
        public readonly string Port;
        public readonly string Size;

        public EventDCCArgs(string _fn, string _sz, string _add, string _p, string _ori)
        {
            FileName = _fn;
            Size = _sz;
            Address = _add;
            Port = _p;
            Origin = _ori;
        }
    }
}
