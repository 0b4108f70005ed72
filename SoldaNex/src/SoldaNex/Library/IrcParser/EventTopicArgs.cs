/*
 * Channel and topic pair; the topic keeps its trailing crlf for RPL_TOPIC and is empty for
 * RPL_NOTOPIC.
 */
using System;

namespace SoldaNex.Library.IrcParser
{
    public class EventTopicArgs : EventArgs
    {
        public readonly string ChannelName;
        public readonly string Topic;

        public EventTopicArgs(string _ChannelName, string _Topic)
        {
            ChannelName = _ChannelName;
            Topic = _Topic;
        }
    }
}
