/*
 * Breaks a received block of text into lines held in meslignes, which IRCParser.Parse converts one
 * entry at a time.
 */
namespace SoldaNex.Library.IrcParser
{
    public class MsgSplitter
    {
        public string[] meslignes;

        public MsgSplitter(string msg)
        {
            meslignes = new string[256];
            Fillit(msg);
        }

        private void Fillit(string msg)
        {
            // Without CRLF the text is split on LF alone and no piece is trimmed.
            if (msg.Contains("\r\n"))
            {
                meslignes = msg.Split('\r');
                // Splitting on CR leaves each LF at the start of the next piece, so the loops
                // strip leading NUL, CR and LF: "A\r\nB\r\n" gives "A", "B" and a final empty
                // string.
                for (int t = 0; t < meslignes.Length; t++)
                {
                    while (meslignes[t].StartsWith("\0", System.StringComparison.Ordinal)) meslignes[t] = meslignes[t].TrimStart("\0".ToCharArray());
                    while (meslignes[t].StartsWith("\r")) meslignes[t] = meslignes[t].TrimStart("\r".ToCharArray());
                    while (meslignes[t].StartsWith("\n")) meslignes[t] = meslignes[t].TrimStart("\n".ToCharArray());
                    meslignes[t] = meslignes[t].TrimStart('\n');
                }
            }
            else
                meslignes = msg.Split('\n');
        }
    }
}
