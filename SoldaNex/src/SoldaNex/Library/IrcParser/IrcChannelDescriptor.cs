/*
 * Holds one channel's state: its name, its toolbar item and form, and arrays of user, operator and
 * voiced names.
 */
using System.Windows.Forms;

namespace SoldaNex.Library.IrcParser
{
    public struct IrcChannelDescriptor
    {
        #region Variables
        public ToolStripItem bouton;
        public Form fenetre;
        public string[] opers;
        public string[] users;
        public string nom;
        public string[] voiced;
        #endregion
    }
}
