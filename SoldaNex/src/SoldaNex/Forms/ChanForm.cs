/*
 * A channel window built on ChatForm. It keeps the channel's users in a list that is re-sorted and
 * redrawn after every change. Mode changes recompute each user's rank prefix. The information
 * dialog shares a ChannelChildArguments with this window, and ban masks are stored there and
 * forwarded to the dialog while it is open. Closing the window sends PART and tells MainForm to
 * drop it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SoldaNex.Forms
{
    /// <summary>
    /// A channel window: text, topic, user list ordered by rank, and the channel information dialog.
    /// </summary>
    public class ChanForm : ChatForm
    {
        /// <summary>
        /// At most one entry per name, because every add checks IsOn first; sorted by userComparer
        /// in Refill.
        /// </summary>
        private readonly List<IrcUser> _users = new List<IrcUser>();
        private readonly ListBox _userList = new ListBox { Dock = DockStyle.Right, Width = 130, Name = "UserList" };
        private readonly TextBox _topic = new TextBox { Dock = DockStyle.Top, ReadOnly = true, Name = "Topic" };
        private readonly ChannelChildArguments _args;
        private ChanInfoForm _info;

        /// <summary>
        /// ShowInfo sets this just before requesting the ban list.
        /// </summary>
        public bool ClearBanListNextTime;

        public ChanForm(MainForm papa, string nom, int index, ChannelStyle style) : base(papa, nom, style)
        {
            _args = new ChannelChildArguments(nom) { BanList = new List<string>() };
            var bar = new ToolStrip();
            bar.Items.Add("Channel info...", null, (s, e) => ShowInfo()).Name = "InfoButton";
            Controls.Add(_userList);
            Controls.Add(_topic);
            Controls.Add(bar);
            FormClosed += ChanForm_FormClosed;
        }

        private void ChanForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Leaving the channel on close, so closing the window also parts it on the server.
            Papa.DoCmd("PART", new[] { nom });
            Papa.KillChild(this);
        }

        /// <summary>
        /// Opens the information dialog and asks the server for the ban list, which arrives through
        /// AddToBanList.
        /// </summary>
        private void ShowInfo()
        {
            _args.Topic = _topic.Text;
            IrcUser me = Find(Papa.Nickname);
            // Op status is read from our own entry in the user list; if we are not listed, the
            // dialog gets false.
            _args.ImOp = me != null && me.IsOpped;
            _info = new ChanInfoForm(nom, _args) { MdiParent = Papa };
            _info.Show();
            ClearBanListNextTime = true;
            // MODE with +b and no mask asks the server for the ban list, whose entries arrive
            // through AddToBanList.
            Papa.DoCmd("MODE", new[] { nom, "+b" });
        }

        public bool IsOn(string nick)
        {
            return Find(nick) != null;
        }

        private IrcUser Find(string nick)
        {
            // Exact, case-sensitive comparison of the user's name, not its displayed name.
            return _users.FirstOrDefault(u => u.name == nick);
        }

        public void AddMessage(string from, string msg)
        {
            ShowLine(from, msg);
            Papa.SigNewMsg(nom);
        }

        public void addevent(string type, string from, string msg)
        {
            switch (type)
            {
                case "JOIN": ShowEvent(from + " has joined " + nom); break;
                case "PART": ShowEvent(from + " has left " + nom); break;
                case "QUIT": ShowEvent(from + " has quit (" + msg + ")"); break;
                case "NICK": ShowEvent(from + " is now known as " + msg); break;
                // The sender arrives as a full mask; only the nick is shown, without a leading
                // colon.
                case "MODE": ShowEvent(MainForm.GetNickFromMask(from).TrimStart(':') + " sets mode " + msg); break;
                case "KICK":
                    // The victim and the reason are separated by a tab, e.g. "bob\tspam" gives
                    // "bob was kicked by alice (spam)". Without a tab, Last() repeats the victim
                    // as the reason.
                    string[] victimAndReason = msg.Split('\t');
                    ShowEvent(victimAndReason[0] + " was kicked by " + from + " (" + victimAndReason.Last() + ")");
                    break;
                case "KICKEDME": ShowEvent("You were kicked from " + nom + " by " + from + " (" + msg + ")"); break;
                default: ShowEvent(msg); break;
            }
        }

        public void changetopic(string topic)
        {
            // TrimEnd drops the trailing CRLF and spaces that come with the raw reply.
            _topic.Text = topic.TrimEnd();
        }

        public void ChangeRichBackColor(Color color)
        {
            TextArea.BackColor = color;
        }

        /// <summary>
        /// NAMES may come in several replies, so each adds to the list.
        /// </summary>
        public void putlist(IrcUser[] users)
        {
            // Empty names and users already present are skipped, so a repeated NAMES reply adds no
            // duplicates.
            foreach (IrcUser user in users.Where(u => !string.IsNullOrEmpty(u.name) && !IsOn(u.name)))
                _users.Add(user);
            Refill();
        }

        public void adduser(IrcUser user)
        {
            if (!IsOn(user.name)) _users.Add(user);
            Refill();
        }

        public void removeuser(string nick)
        {
            _users.RemoveAll(u => u.name == nick);
            Refill();
        }

        public void chguser(string old, string newnick)
        {
            // Only the displayed name changes; name stays the old nick, so later lookups still use
            // it.
            ChangeUser(old, u => u.dyname = newnick);
        }

        public void opuser(string nick) { ChangeUser(nick, u => u.IsOpped = true); }
        public void deopuser(string nick) { ChangeUser(nick, u => u.IsOpped = false); }
        public void voiceuser(string nick) { ChangeUser(nick, u => u.IsVoiced = true); }
        public void devoice(string nick) { ChangeUser(nick, u => u.IsVoiced = false); }
        public void halfopuser(string nick) { ChangeUser(nick, u => u.IsHalfOp = true); }
        public void dehalfop(string nick) { ChangeUser(nick, u => u.IsHalfOp = false); }

        /// <summary>
        /// Applies the change, then gives the user the prefix of the highest rank it holds.
        /// </summary>
        private void ChangeUser(string nick, Action<IrcUser> change)
        {
            IrcUser user = Find(nick);
            if (user == null) return;
            change(user);
            // Op beats half-op beats voice. For example, a user opped and voiced shows "@", and
            // after deop shows "+".
            user.rank = user.IsOpped ? "@" : user.IsHalfOp ? "%" : user.IsVoiced ? "+" : null;
            // Resets the displayed name to the plain name after every mode change.
            user.dyname = user.name;
            Refill();
        }

        private void Refill()
        {
            var comparer = new userComparer();
            _users.Sort(comparer.Compare);
            // BeginUpdate and EndUpdate keep the list box from repainting once per item.
            _userList.BeginUpdate();
            _userList.Items.Clear();
            _userList.Items.AddRange(_users.ToArray());
            _userList.EndUpdate();
        }

        public void ClearBanList()
        {
            _args.BanList.Clear();
        }

        public void AddToBanList(string mask)
        {
            _args.BanList.Add(mask);
            // The ban list is always kept in _args for the next dialog; it reaches the dialog only
            // while the dialog is open.
            if (_info != null && !_info.IsDisposed)
                _info.AddToBanList(mask);
        }
    }
}
