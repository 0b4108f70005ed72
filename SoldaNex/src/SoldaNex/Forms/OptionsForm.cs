/*
 * Edits the identity settings and the network and server lists. The constructor loads nick,
 * alternate nick and e-mail from OptionsFactory.CurrentConfig, and the networks from
 * ServerFactory.WorkingList. On the Servers tab, choosing a network refills the server list, and
 * choosing a server fills the name, host and port boxes. The add, edit and remove buttons change
 * the ServerFactory's data and then redraw the lists from it. Only Save, wired to OK, copies the
 * identity boxes back into the config and calls _servers.Save. Cancel calls neither.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SoldaNex.Library;
using SoldaNex.Library.XmlModels;
using static SoldaNex.Forms.DialogControls;

namespace SoldaNex.Forms
{
    /// <summary>
    /// Edits the nick, alternate nick and e-mail kept in options.xml and the networks and servers
    /// kept in ServersList.xml. OK saves both; PREVSERV and PREVPORT are kept as they are.
    /// </summary>
    public class OptionsForm : Form
    {
        private readonly OptionsFactory _options = new OptionsFactory();
        private readonly ServerFactory _servers = new ServerFactory();
        private readonly TextBox _nick = Box("Nick", 100, 12);
        private readonly TextBox _alt = Box("Alt", 100, 40);
        private readonly TextBox _email = Box("Email", 100, 68);
        private readonly ListBox _networks = new ListBox { Name = "Networks", Location = new Point(8, 8), Size = new Size(160, 160) };
        private readonly ListBox _serverList = new ListBox { Name = "Servers", Location = new Point(180, 8), Size = new Size(200, 160) };
        private readonly TextBox _networkName = Box("NetworkName", 8, 176);
        private readonly TextBox _serverName = Box("ServerName", 260, 176);
        private readonly TextBox _serverHost = Box("ServerHost", 260, 204);
        private readonly TextBox _serverPort = Box("ServerPort", 260, 232);

        public OptionsForm()
        {
            Text = "Options";
            ClientSize = new Size(420, 360);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;

            var identity = new TabPage("Identity");
            identity.Controls.AddRange(new Control[] { Caption("Nick", 12), _nick, Caption("Alternate nick", 40), _alt, Caption("E-mail", 68), _email });

            var servers = new TabPage("Servers");
            servers.Controls.AddRange(new Control[]
            {
                _networks, _serverList, _networkName,
                Command("AddNetwork", "Add network", 8, 204, AddNetwork),
                Command("RemoveNetwork", "Remove network", 8, 232, RemoveNetwork),
                Caption("Name", 176, 190), _serverName, Caption("Host", 204, 190), _serverHost, Caption("Port", 232, 190), _serverPort,
                Command("AddServer", "Add", 190, 262, AddServer),
                Command("EditServer", "Edit", 265, 262, EditServer),
                Command("RemoveServer", "Remove", 340, 262, RemoveServer)
            });
            // Changing the network clears and refills the server list, so any server selection
            // from the previous network is dropped.
            _networks.SelectedIndexChanged += (s, e) => ShowServers();
            _serverList.SelectedIndexChanged += (s, e) => ShowServer();

            var tabs = new TabControl { Location = new Point(4, 4), Size = new Size(412, 316) };
            tabs.TabPages.Add(identity);
            tabs.TabPages.Add(servers);
            var ok = Command("OK", "OK", 260, 328, Save);
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(340, 328), Size = new Size(72, 23) };
            Controls.AddRange(new Control[] { tabs, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;

            // The identity boxes are filled once here; later changes to the config are not
            // reflected until the form is reopened.
            CONFIG config = _options.CurrentConfig;
            _nick.Text = config.NICK;
            _alt.Text = config.ALT;
            _email.Text = config.EMAIL;
            ShowNetworks();
        }

        private static TextBox Box(string name, int x, int y)
        {
            return new TextBox { Name = name, Location = new Point(x, y), Width = 150 };
        }

        private NetworkServerList SelectedNetwork => _networks.SelectedItem as NetworkServerList;
        private ServerItem SelectedServer => _serverList.SelectedItem as ServerItem;

        private void ShowNetworks()
        {
            _networks.Items.Clear();
            // The ListBox shows each NetworkServerList through its ToString, because no
            // DisplayMember is set.
            _networks.Items.AddRange(_servers.WorkingList.Items.ToArray());
            // Items.Clear leaves no network selected, so this call empties the server list until
            // the user picks a network again.
            ShowServers();
        }

        private void ShowServers()
        {
            _serverList.Items.Clear();
            if (SelectedNetwork == null) return;
            // The servers come from the factory's group looked up by NetworkID rather than from
            // the list item itself.
            _serverList.Items.AddRange(_servers.GetGroup(SelectedNetwork.NetworkID).ServerList.ToArray());
        }

        private void ShowServer()
        {
            if (SelectedServer == null) return;
            // A server can only be selected after its network's list was filled, so
            // SelectedNetwork is set here too.
            ServerItem server = _servers.GetServer(SelectedServer.ServerID, SelectedNetwork.NetworkID);
            _serverName.Text = server.ServerName;
            _serverHost.Text = server.ServerHost;
            _serverPort.Text = server.ServerPort.ToString();
        }

        private void AddNetwork()
        {
            // Names that are empty or only whitespace are ignored; the stored name is trimmed, so
            // "  Foo " becomes "Foo".
            if (_networkName.Text.Trim() == string.Empty) return;
            _servers.AddGroup(_networkName.Text.Trim());
            ShowNetworks();
            // Selecting the last row raises SelectedIndexChanged, which shows that network's
            // servers.
            _networks.SelectedIndex = _networks.Items.Count - 1;
        }

        private void RemoveNetwork()
        {
            if (SelectedNetwork == null) return;
            _servers.RemoveGroup(SelectedNetwork.NetworkID);
            ShowNetworks();
        }

        private void AddServer()
        {
            if (SelectedNetwork == null) return;
            int port;
            // The TryParse result is not checked: text that does not parse leaves port at 0 (for
            // example "abc" gives 0). No range is applied, so "70000" passes as 70000.
            int.TryParse(_serverPort.Text, out port);
            _servers.AddServer(_serverName.Text, _serverHost.Text, port, SelectedNetwork.NetworkID);
            ShowServers();
        }

        private void EditServer()
        {
            if (SelectedServer == null) return;
            int port;
            int.TryParse(_serverPort.Text, out port);
            // ShowServers clears the list and its selection, so the index is saved here and
            // restored afterwards to keep the edited row selected.
            int index = _serverList.SelectedIndex;
            _servers.EditServer(_serverName.Text, _serverHost.Text, port, SelectedNetwork.NetworkID, SelectedServer.ServerID);
            ShowServers();
            _serverList.SelectedIndex = index;
        }

        private void RemoveServer()
        {
            if (SelectedServer == null) return;
            _servers.RemoveServer(SelectedServer.ServerID, SelectedNetwork.NetworkID);
            ShowServers();
        }

        private void Save()
        {
            CONFIG config = _options.CurrentConfig;
            config.NICK = _nick.Text;
            config.ALT = _alt.Text;
            config.EMAIL = _email.Text;
            // The edited config is assigned back through the CurrentConfig property rather than
            // only being changed in place.
            _options.CurrentConfig = config;
            _servers.Save();
            // Setting DialogResult on a form shown modally closes it with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
