using System.Windows.Forms;

namespace SoldaNex.Forms
{
    /// <summary>
    /// A private conversation with one nick. MainForm echoes the lines sent to it.
    /// </summary>
    public class PrivateForm : ChatForm
    {
        public PrivateForm(string nom, int index, ChannelStyle style, MainForm papa) : base(papa, nom, style)
        {
            FormClosed += (s, e) => Papa.KillPrivate(this);
        }

        public void addmsg(string from, string msg)
        {
            ShowLine(from, msg);
        }
    }
}
