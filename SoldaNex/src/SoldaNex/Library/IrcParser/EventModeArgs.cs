/*
 * Mode change data: the target, the mode words as one string, and the setter's raw prefix, passed
 * in that order.
 */
using System;

namespace SoldaNex.Library.IrcParser
{
    public class EventModeArgs : EventArgs
    {
        public readonly string Destination;
        public readonly string Modes;
        public readonly string Origin;

        public EventModeArgs(string _dest, string _modes, string _origin)
        {
            Destination = _dest;
            Modes = _modes;
            Origin = _origin;
        }
    }
}
