using System.Linq;
using System.Windows.Forms;

namespace SoldaNex
{
    /// <summary>
    /// This class is here only to help the serversmanager to
    /// make a dropdown list of servers from a config file,
    /// this is only a label for a dropdown menu,
    /// don't use this for something else
    /// </summary>
    class ToolStripServerLabel : ToolStripMenuItem
    {
        /// <summary>
        /// Values are stored as the caller passed them; the port stays a string.
        /// </summary>
        public string addField;
        public string portField;
           public string familyField;

        public ToolStripServerLabel(string add, string po, string fam)
        {
            addField = add;
            portField = po;
            familyField = fam;
        }

      

        public override string ToString()
        {
            return addField;
        }

        /// <summary>
        /// Text always returns the address, so the menu shows the address whatever is assigned
        /// through the base setter.
        /// </summary>
        public override string Text
        {
            get
            {
                return addField;
            }
        }
    }
}
