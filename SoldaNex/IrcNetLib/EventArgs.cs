/*
 * Event argument types for the IRC client: received text, the server password handed on at
 * connection, and each sent command split into command, destination and message.
 */
using System;

namespace IrcNetLib
{
    public class SocketsArgs : EventArgs
    {
        /// <summary>Whole lines, each ending in CRLF.</summary>
        public readonly string myreceivedtext;

        public SocketsArgs(string text)
        {
            myreceivedtext = text;
        }
    }

    public class ConnectedArgs : EventArgs
    {
        public readonly string ServerPassword;

        public ConnectedArgs(string password)
        {
            ServerPassword = password;
        }
    }

    public class EventSendArgs : EventArgs
    {
        /// <summary>
        /// These hold the values passed to SendIrcCmd as given, before they are turned into a
        /// protocol line.
        /// </summary>
        public readonly string Command;
        public readonly string Destination;
        public readonly string Message;

        public EventSendArgs(string command, string destination, string message)
        {
            Command = command;
            Destination = destination;
            Message = message;
        }
    }
}
