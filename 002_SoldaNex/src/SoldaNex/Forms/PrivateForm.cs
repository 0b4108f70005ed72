using System.Windows.Forms;

namespace SoldaNex.Forms
{
    /// <summary>
    /// A private conversation with one nick. MainForm echoes own lines only into channels, so
    /// this window shows what it sends itself.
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

        protected override void SendLine(string line)
        {
            base.SendLine(line);
            if (!line.TrimStart().StartsWith("/"))
                addmsg(Papa.Nickname, line);
        }
    }
}
