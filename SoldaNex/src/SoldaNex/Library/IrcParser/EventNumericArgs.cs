/*
 * Wraps the formatted message of a numeric reply for OnNumeric; it does not derive from EventArgs.
 */
namespace SoldaNex.Library.IrcParser
{
    public class EventNumericArgs
    {
        public readonly IrcFormatedMessage FormatedMessage;
    
        public EventNumericArgs(IrcFormatedMessage Message)
        {
            FormatedMessage = Message;
        }
    }
}
