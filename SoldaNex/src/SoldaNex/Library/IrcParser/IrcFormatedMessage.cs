/*
 * Carries one IRC message's text, origin, destination and message type.
 */
using System.Windows.Forms;

namespace SoldaNex.Library.IrcParser
{
    public struct IrcFormatedMessage
    {
        public string Destination;
        public string Origin;
        public string Message;
        public IrcMessageType type;
    }
}
