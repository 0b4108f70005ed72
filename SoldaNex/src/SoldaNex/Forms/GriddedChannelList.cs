using System.Drawing;
using System.Windows.Forms;

namespace SoldaNex.Forms
{
    /// <summary>
    /// The channel list window: one row for each RPL_LIST line, added as the list arrives.
    /// </summary>
    public class GriddedChannelList : Form
    {
        private readonly DataGridView _grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            Name = "ChannelGrid",
            ReadOnly = true,
            AllowUserToAddRows = false,
            RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };
        private bool _inUse;

        public GriddedChannelList()
        {
            Text = "Channel list";
            ClientSize = new Size(600, 400);
            _grid.Columns.Add("Channel", "Channel");
            _grid.Columns.Add("Users", "Users");
            _grid.Columns.Add("Topic", "Topic");
            Controls.Add(_grid);
            FormClosed += (s, e) => ((MainForm)MdiParent).KillChannelList(this);
        }

        /// <summary>
        /// True while the list is arriving; a new listing starts from an empty grid.
        /// </summary>
        public bool InUse
        {
            get { return _inUse; }
            set
            {
                if (value && !_inUse) _grid.Rows.Clear();
                _inUse = value;
            }
        }

        public void AddChan(string channel, string users, string topic)
        {
            _grid.Rows.Add(channel, users, topic?.TrimEnd());
        }
    }
}
