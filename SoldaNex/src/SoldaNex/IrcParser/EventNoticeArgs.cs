/*
 * Carries a notice's destination, message and origin as read-only fields, set once by the
 * constructor, to event handlers.
 */
using System;

namespace SoldaNex.IrcParser
{
    public class EventNoticeArgs : EventArgs
    {
        public readonly string Destination;
        public readonly string Message;
        public readonly string Origin;

        public EventNoticeArgs(string _dest, string _msg, string _orgin)
        {
            Destination = _dest;
            Message = _msg;
            Origin = _orgin;
        }
    }
}
