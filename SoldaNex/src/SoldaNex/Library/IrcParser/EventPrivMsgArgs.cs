/*
 * Private message data set once by a constructor taking origin, message and destination in that
 * order, the reverse of EventNoticeArgs.
 */
using System;

namespace SoldaNex.Library.IrcParser
{
    public class EventPrivMsgArgs : EventArgs
    {
        public readonly string Destination;
        public readonly string Message;
        public readonly string Origin;

        public EventPrivMsgArgs(string _origin, string _msg, string _dest)
        {
            Origin = _origin;
            Message = _msg;
            Destination = _dest;
        }
    }
}
