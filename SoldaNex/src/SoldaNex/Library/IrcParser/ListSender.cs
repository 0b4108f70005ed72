/*
 * Pairs a names string with its destination; the constructor takes the names first.
 */
namespace SoldaNex.Library.IrcParser
{
    public class ListSender
    {
        public string destination;
        public string lesnoms;

        public ListSender(string nms, string dest)
        {
            lesnoms = nms;
            destination = dest;
        }
    }
}
