/*
 * Groups a channel's name, user, operator and voiced lists with its window and button.
 */
using System.Windows.Forms;

namespace SoldaNex.IrcParser
{
    public struct IrcChannelDescriptor
    {
        public string nom;
        public string[] users;
        public string[] opers;
        public string[] voiced;
        public Form fenetre;
        public ToolStripItem bouton;
    }
}
