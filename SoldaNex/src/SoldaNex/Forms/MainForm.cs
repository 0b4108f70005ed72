/*
 * Runs the main window of an IRC client as an MDI container: a Status child, one child per joined
 * channel or private chat, and an optional channel-list grid, each paired with a side-bar button
 * in _childArray. Text read from the IrcClient is parsed by a fresh IRCParser whose events route
 * messages, joins, parts, modes and lists to the right child by name. User input comes back
 * through Treatline and DoCmd, where aliases loaded from an XML list may rewrite commands.
 * Connection state decides which menu items and toolbar handler are active, and incoming DCC sends
 * run on a background thread that reports progress through Invoke.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using IrcNetLib;
using IrcNetLib.DCC;
using IrcNetLib.Ping;
using SoldaNex.Library;
using SoldaNex.Library.Extensions;
using SoldaNex.Library.IrcParser;
using SoldaNex.Library.SoldanexControls;
using SoldaNex.Library.XmlModels;
using SoldaNex.Properties;
using CONFIG = SoldaNex.Library.XmlModels.CONFIG;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using System.Dynamic;
using System.Runtime.InteropServices;
using System.Resources;
using System.Drawing;
using System.Drawing.Printing;

using System.Collections.Generic;
using SoldaNex.Library.mircLib;
using System.Runtime.CompilerServices;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.Eventing.Reader;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Linq.Expressions;
using System.Runtime.ConstrainedExecution;

namespace SoldaNex.Forms {
	public partial class MainForm : Form {
		#region Private Properties

		/// <summary>
		/// Line terminator appended to Status lines and to RAW commands built by Treatline.
		/// </summary>
		private const string Crlf = "\r\n";
		/// <summary>
		/// Reported in CTCP VERSION replies and shown by the About form.
		/// </summary>
		public const string Version = "0.5.2 Beta";

		/// <summary>
		/// Signalled at the end of CreatePvChan_sync.
		/// </summary>
		private ManualResetEvent _allDone = new ManualResetEvent(false);

		List<AliasFileDesc> _aliasfilecollectionField;

		/// <summary>
		/// The open channel-list grid, or null. CreateListChannelForm creates it and
		/// KillChannelList releases it; rows are added while its InUse flag is set between list
		/// start and list end.
		/// </summary>
		private GriddedChannelList _chanList;
		/// <summary>
		/// Registry of child windows. Each ChildDescriptor ties a window, its side-bar button, a
		/// type string ("Status", "Channel", "Private" or "CList") and arguments holding the name;
		/// every lookup below filters this list.
		/// </summary>
		private List<ChildDescriptor> _childArray;
		private string _hostname;
		private IrcClient _myIrcClient;
		/// <summary>
		/// Counts channels created by CreateChannel; it is only ever incremented.
		/// </summary>
		private int _nbenfants;
		/// <summary>
		/// Port for the next connection; stays 0 when the saved or clicked text does not parse.
		/// </summary>
		private int _port;
		/// <summary>
		/// Set on a side-bar mouse press and cleared on a form mouse release.
		/// </summary>
		private bool _dragStarted = false;
		/// <summary>
		/// Assigning starts a new _myAliaseFactory and adds the aliases of every active file to it.
		/// Inactive files are skipped, so a deactivated file's aliases go. A null value throws from
		/// Where.
		/// </summary>
		private List<AliasFileDesc> AliasFileCollection {
			get {
				return _aliasfilecollectionField;
			}
			set {
				_aliasfilecollectionField = value;
				_myAliaseFactory = new AliasesFactory();
				var liste = value.Where(lst => lst.Active == true).ToList();
				foreach(var item in liste) {
					//Extend aliases Type
					AliasParser ap = new AliasParser(item.FilePath);
					// Keys are added to the new factory in file order; how a key repeated across
					// files is resolved is up to AddToDictionnary.
					foreach(var keyValue in ap.Dictionnary.ToList()) {
						_myAliaseFactory.AddToDictionnary(keyValue.Key, keyValue.Value);
					}
				}
			}
		}
		
		#endregion

		#region Protected and Public Properties

		/// <summary>
		/// Win32 call used by KillChannelList to trim the process working set after the list grid
		/// is freed.
		/// </summary>
		[DllImport("Kernel32.dll", CharSet = CharSet.Ansi)]
		public static extern bool SetProcessWorkingSetSize(IntPtr pHandle, IntPtr minimumWorkingSetSize, IntPtr maximumWorkingSetSize);
		private IContainer components = null;

		public string Altnick;
		public bool Autorejoin;
		private WeakReference _chanListWr;
		public bool ChannelListDisp;
		public string Currfile;
		public string CurrMd5;

		/// <summary>
		/// The "Join ..." drop-down from the side bar. Each creator removes it before adding a
		/// button and adds it back afterwards, so it stays the last item; the connection state
		/// toggles its Enabled.
		/// </summary>
		private readonly ToolStripItem _emptyone;

		public FileStream Fstream;
		public int I;

		private AliasesFactory _myAliaseFactory;
		public byte[] Mybuff;
		public string Nickname;

		private SideBarRenderer _sbr;
		private bool _nickInUsePending;

		/// <summary>
		/// Set to Connecting when registration starts and to Connected on the welcome reply. DoCmd
		/// checks it to send NICK directly during registration.
		/// </summary>
		private ConnectionState _cnState;

		public bool Writable;
		/// <summary>
		/// Created on connect and stopped and dropped on disconnect; each result updates the ping
		/// label.
		/// </summary>
		public PingEngine PingEngine;
		#endregion

		#region Readonly properties

        /// <summary>
        /// ApplicationData folder; the base for aliaslist.xml and for the Received folder.
        /// </summary>
        private readonly string _dataFolder;
		private readonly int _mainThreadId;

		#endregion
       #region Constructor MainForm
        public MainForm() {
			// Thread id of the thread that builds the form.
			_mainThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
			// Designer controls must exist before the renderers, _emptyone and the side-bar
			// indexes are used below.
			InitializeComponent();

			_sbr = new SideBarRenderer();
			sideBarStrip.Renderer = _sbr;
			toolStrip1.Renderer = _sbr;

			I = -1;
			Writable = true;
			CurrMd5 = null;
			Currfile = null;

			_childArray = new List<ChildDescriptor>();
			_nbenfants = 0;

			Autorejoin = true;
			// Captured before any child buttons are added, while index 1 is still the "Join ..."
			// drop-down.
			_emptyone = sideBarStrip.Items[1];

			OptionsFactory of = new OptionsFactory();
			Nickname = of.CurrentConfig.NICK;
			Altnick = of.CurrentConfig.ALT;
			_hostname = of.CurrentConfig.PREVSERV;
			// A missing or non-numeric saved port leaves _port at 0.
			Int32.TryParse(of.CurrentConfig.PREVPORT, out _port);
			_myAliaseFactory = new AliasesFactory();
			// Must be set before GetAliasFileFromXml, which builds its path from it.
			_dataFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			GetAliasFileFromXml();
		}
        #endregion

        #region Actions' Binder
        /// <summary>
        /// First child of type "Status", or null before CreateStatus runs in Load. Handlers that
        /// call WriteLine on it need the Status window to exist.
        /// </summary>
        internal StatusForm MyStatus {
			get {
				var LstStatu = _childArray.Where(c => c.Type == "Status");
				if (!LstStatu.Any())
					return null;
				var sf = LstStatu.First();
				return (StatusForm)sf.Window;
			}
		}
		#endregion

		#region Top Menu Declarations

		void Button2Click(object sender, EventArgs e) {

		}
		void ExitToolStripMenuItemDoubleClick(object sender, EventArgs e) {

		}

		void ExitToolStripMenuItemClick(object sender, EventArgs e) {
			Close();
		}
		
		public delegate void SyncBehaviour(bool state);

		public delegate void SyncCloseChild(int destination);

		public delegate void SyncCreateChan(string chn);

		public delegate void SyncCreatePvChan(string nom);

		public delegate void SyncDelegate(string todisp);

		public delegate void SyncListDelegate(string destination, string msg);

		public delegate void SyncPutOnChan(ChanForm win, string from, string toput);

		public delegate void SyncRichDelegate(int destination, string from, string msg, Type montype);

		public delegate void SyncStatusText(string msg);

		#endregion
		
		#region Main

		/// <summary>
		/// Windows Forms needs a single-threaded apartment for its COM-based controls and dialogs.
		/// </summary>
		[STAThread]
		public static void Main(string[] args) {
			// Must run before any window is created for visual styles to apply.
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
		}

		#endregion Main

		#region AliasHelper
		/// <summary>
		/// Loads the list of alias files. A missing file, a missing path, or content that
		/// XmlSerializer rejects (InvalidOperationException) all leave an empty list, which is
		/// written back so the next start finds a valid file.
		/// </summary>
		private void GetAliasFileFromXml() {
			if(File.Exists(_dataFolder + @"\aliaslist.xml")) {
				XmlSerializer ser = new XmlSerializer(typeof(List<AliasFileDesc>));
				XmlTextReader tr = new XmlTextReader(_dataFolder + @"\aliaslist.xml");
				try {
					AliasFileCollection = ser.Deserialize(tr) as List<AliasFileDesc>;
					tr.Close();
				}
				catch(FileNotFoundException) {
					AliasFileCollection = new List<AliasFileDesc>();
					// The reader is closed before WriteAliasFileToXml opens the same path for
					// writing.
					tr.Close();
					WriteAliasFileToXml();
				}
				catch(InvalidOperationException) {
					AliasFileCollection = new List<AliasFileDesc>();
					tr.Close();
					WriteAliasFileToXml();
				}

			}
			else {
				AliasFileCollection = new List<AliasFileDesc>();
				WriteAliasFileToXml();
			}
		}
		/// <summary>
		/// Overwrites aliaslist.xml with the current collection as UTF-8. It is called after load
		/// failures and after the alias editor closes.
		/// </summary>
		private void WriteAliasFileToXml() {
			XmlSerializer ser = new XmlSerializer(typeof(List<AliasFileDesc>));
			XmlTextWriter tw = new XmlTextWriter(_dataFolder + @"\aliaslist.xml", Encoding.UTF8);
			ser.Serialize(tw, AliasFileCollection);
			tw.Close();
		}
		#endregion

		#region Connection/ServerList
		private void EraseServerList() {
			serverListToolStripMenuItem.DropDownItems.Clear();
		}

		/// <summary>
		/// Rebuilds the File &gt; Server List submenu from ServerFactory: one submenu per network,
		/// one ToolStripServerLabel per server, each wired to toadd_Click. Clearing first keeps a
		/// repeat call, made after the options dialog, from duplicating entries.
		/// </summary>
		private void PopulateServersList(string xmlFile) {
			EraseServerList();
			var sList = new ServerFactory();

			foreach(var lItem in sList.WorkingList.Items) {
				var optHost = new ToolStripMenuItem();
				optHost.Text = lItem.NetworkName;
				foreach(var item in lItem.ServerList) {
					var item2 = new ToolStripServerLabel(item.ServerHost, item.ServerPort.ToString(), lItem.NetworkName);
					item2.Click += toadd_Click;
					optHost.DropDownItems.Add(item2);
				}
				serverListToolStripMenuItem.DropDownItems.Add(optHost);
			}
		}

		/// <summary>
		/// Takes the host and port from the clicked label, keeps them as the current target, and
		/// connects with an empty password.
		/// </summary>
		private void toadd_Click(object sender, EventArgs e) {
			var lbl = (ToolStripServerLabel)sender;
			_hostname = lbl.addField;
			Int32.TryParse(lbl.portField, out _port);
			Createsocket(_hostname, _port);
			_myIrcClient.Connect("");
		}
		#endregion

		#region DialogBox Behaviours
		/// <summary>
		/// Shows a modal prompt and returns the typed response once the dialog is dismissed; used
		/// to ask which channel to join.
		/// </summary>
		public static string InputBox(string prompt, string title, string defaultValue)
		{

            var inputForm = new InputBoxForm();
			inputForm.FormPrompt = prompt;
			inputForm.FormCaption = title;
			inputForm.DefaultValue = defaultValue;
			inputForm.ShowDialog();

			string result = inputForm.InputResponse;
			inputForm.Close();
			return result;
		}
		#endregion

		#region Socket interface
		/// <summary>
		/// A connected client is dropped first, so the new one replaces it.
		/// </summary>
		private void Createsocket(string hn, int po) {
			if(_myIrcClient != null && _myIrcClient.Connected)
				Disconnect();
			_myIrcClient = new IrcClient(hn, po);
			_myIrcClient.ClientUnableConnect += MyIrcClientClientUnableConnect;
			_myIrcClient.ClientConnected += MyIrcClient_onConnected;
			_myIrcClient.OnReceived += MyIrcClient_onReceived;
			_myIrcClient.DataSend += MyIrcClientDataSend;
			_myIrcClient.ClientConnecting += MyIrcClientConnecting;
			_myIrcClient.ClientDisconnected += MyIrcClientClientDisconnected;
			OnWroteMd5 += Action_onWroteMD5;
		}

		/// <summary>
		/// Runs when the connection drops. It clears the client so later null checks skip sending,
		/// restores the disconnected UI and stops the ping engine.
		/// </summary>
		private void MyIrcClientClientDisconnected(object sender, SocketsArgs e) {
			_myIrcClient = null;
			MakeBehaviourConnected(false);
			MyStatus.WriteLine($"-{Crlf}*** Disconnected{Crlf}");
			if(PingEngine != null) {
				PingEngine.Stop();
				PingEngine = null;
			}

		}

		private void MyIrcClientConnecting(object sender, SocketsArgs e) {
			MyStatus.WriteLine("-" + Crlf + " *** Attempting to connect to " + _hostname + Crlf);
		}

		/// <summary>
		/// Echoes what the user sent. A PRIVMSG goes into the private window for its target if one
		/// is open, otherwise into the channel of that name, so the user sees their own line. An
		/// outgoing CTCP VERSION is only logged in Status.
		/// </summary>
		private void MyIrcClientDataSend(object sender, EventSendArgs e) {
			switch(e.Command) {
				case "PRIVMSG":
					if(e.Message != "\u0001VERSION\u0001") {
						var pv = GetPrivate(e.Destination);
						if(pv != null)
							((PrivateForm)pv.Window).addmsg(Nickname, e.Message);
						else PutOnChan(e.Destination, Nickname, e.Message);
					}
					else MyStatus.WriteLine("*** CTCP VERSION SENT");
					break;
			}
		}

		private void MyIrcClientClientUnableConnect(object sender, SocketsArgs e) {
			MyStatus.WriteLine("*** Error connecting : " + sender);
		}

		/// <summary>
		/// Removes every channel descriptor and its side-bar button before closing the socket;
		/// private and list windows are kept.
		/// </summary>
		private void Disconnect() {
			List<ChildDescriptor> lChanForm = GetAllChannel();
			foreach(var item in lChanForm) {
				KillChild(item.Window);
			}
			_myIrcClient.Disconnect();
		}

		/// <summary>
		/// Entry point for a line typed in the window named from. Leading spaces are removed. A
		/// line starting with "/" is a command: its first word loses the slash and is uppercased.
		/// Anything else is sent as a PRIVMSG to from, except when it comes from the Status window.
		/// </summary>
		public void Treatline(string msg, string from) {
			while(msg.StartsWith(" ")) msg = msg.TrimStart(" ".ToCharArray());
			if(msg.StartsWith("/")) {
				var parms = msg.Split(" ".ToCharArray());
				parms[0] = parms[0].Substring(1);
				parms[0] = parms[0].ToUpper();
				// Commands with arguments build an argument array per command. A bare command such
				// as "/part" gets just the window name as its one argument.
				if(parms.Length >= 2) {
					string[] dosend = new string[1];
					switch(parms[0]) {
						case "FREEZE":
							break;

						// Only "black" and "white" change the colour; any other word gives white.
						// The change applies to the channel window the line was typed in.
						case "BACKCOLOR":
							var dummy = parms[1].ToLower();
							var thiscolor = Color.White;
							switch (dummy) {
								case "black":
									thiscolor = Color.Black;
									break;
								case "white":
									thiscolor = Color.White;
									break;
							}
							((ChanForm)GetChannel(from).Window).ChangeRichBackColor(thiscolor);
							break;
						// Joins all arguments into one string, each preceded by a space, then
						// appends CRLF: "/raw a b" gives " a b\r\n". The concatenation starts from
						// null, which string concatenation treats as empty.
						case "RAW":
							dosend = new string[1];
							for(var i = 1; i < parms.Length; i++) {
								dosend[0] = dosend[0] + " " + parms[i];
							}
							dosend[0] += Crlf;
							DoCmd(parms[0], dosend);
							break;

						// The target is the typing window and the rest becomes one text argument:
						// "/me waves" typed in "#c" gives ["#c", " waves"].
						case "TOPIC":
						case "ME":
							dosend = new string[2];
							dosend[0] = from;
							for(var i = 1; i < parms.Length; i++) {
								dosend[1] = dosend[1] + " " + parms[i];
							}

							DoCmd(parms[0], dosend);
							break;

						// "/kick bob go away" typed in "#c" gives ["#c", "bob", " go away"]: the
						// channel, the victim, then the reason with a leading space.
						case "KICK":
							dosend = new string[3];
							dosend[0] = from;
							dosend[1] = parms[1];
							for(var i = 2; i < parms.Length; i++) {
								dosend[2] = dosend[2] + " " + parms[i];
							}
							DoCmd(parms[0], dosend);
							break;

						// Other commands pass their words unchanged: "/join #a key" gives ["#a",
						// "key"].
						default:
							dosend = new string[parms.Length - 1];
							for(var i = 1; i < parms.Length; i++) dosend[i - 1] = parms[i];
							DoCmd(parms[0], dosend);
							break;
					}
				}
				else {
					if(parms.Length == 1) {
						var dosend = new string[1];
						dosend[0] = from;
						DoCmd(parms[0], dosend);
					}
				}
			}
			else {
				if(from != "\tStatus")
					SendMessageToServer(msg, from);
				else MyStatus.WriteLine("Cannot Send Message In Status");
			}
		}

		/// <summary>
		/// Sends tosend as a PRIVMSG to destination through the current client.
		/// </summary>
		public void SendMessageToServer(string tosend, string destination) {
			_myIrcClient.SendIrcCmd("PRIVMSG", destination, tosend);
		}

		public void SendNoticeToServer(string tosend, string destination) {
			_myIrcClient.SendIrcCmd("NOTICE", destination, tosend);
		}

		public string GetSoldaNexVersion() {
			return Version;
		}

		/// <summary>
		/// NICK during registration is sent at once, updates Nickname and goes no further. Aliases
		/// take precedence: RFC2812 aliases are expanded by the factory and sent raw when a client
		/// exists, and Internal ones are handled here. Anything else goes to the server with its
		/// arguments joined by spaces, and only when a client exists.
		/// </summary>
		public async Task DoCmd(string cmd, string[] args) {
			string rfcMessage = string.Empty;
			AliasDesc description = new AliasDesc();
			if(cmd == "NICK" && _cnState == ConnectionState.Connecting) {
				_myIrcClient.SendIrcCmd(cmd, string.Empty, args.Merge(" "));
				Nickname = args[0];
				return;
			}
			if(_myAliaseFactory.IsAlias(cmd, out description)) {
				if(description.Type == AliasType.RFC2812) {
					rfcMessage = _myAliaseFactory.AliasToRFC(cmd, args);
					if(_myIrcClient != null)
						_myIrcClient.SendRawString(rfcMessage);
				}
				else if(description.Type == AliasType.Internal) {
					switch(cmd) {
						// Changes the encoding the client uses for all traffic.
						case "CHARSET":
							_myIrcClient.GlobalCharset = args[0];
							break;
						// "/server host port [password]" disables the File > Connect item (index
						// 2), drops any client and connects a new one to the given host. A
						// non-numeric port is caught and reported in Status.
						case "SERVER":
							Disableconnect();
							if(_myIrcClient != null)
								Disconnect();
							if(args.Length >= 2) {
								try {
									_hostname = args[0];
									_port = Int32.Parse(args[1]);
									Createsocket(_hostname, _port);
									await _myIrcClient.Connect((args.Length >= 3) ? args[2] : "");
								}
								catch(FormatException) {
									MyStatus.WriteLine("-" + Crlf + "Server command: Bad port" + Crlf);
								}
							}
							else {
								MyStatus.WriteLine("-" + Crlf + "Server command: missing port argument" + Crlf);
							}
							break;
					}
				}
			}
			else if(_myIrcClient != null)
				_myIrcClient.SendIrcCmd(cmd, string.Empty, args.Merge(" "));

		}

		/// <summary>
		/// Requests the full channel list; the replies arrive as list-start, list and list-end
		/// events.
		/// </summary>
		private void GetChanList() {
			if(_myIrcClient != null)
				_myIrcClient.SendIrcCmd("LIST", "", "");
		}

		public void LogIt(string from, string dest, string msg, string type, string window) {
		}

		/// <summary>
		/// Runs synchronously despite the Task signature, so the window exists before the call
		/// returns.
		/// </summary>
		public async Task CreatePvChan(string nom) {
			CreatePvChan_sync(nom);
		}
		/// <summary>
		/// Creates a private-chat MDI child and a 97x28 side-bar button with a user icon for nom.
		/// It is registered as "Private" with nom as its name, so GetPrivate(string) finds it, and
		/// the "Join ..." drop-down is kept last.
		/// </summary>
		private void CreatePvChan_sync(string nom) {
			var chando = new PrivateForm(nom, MdiChildren.Length, new ChannelStyle(), this);
			PrivateChildArguments arg = new PrivateChildArguments(nom);
			chando.MdiParent = this;
			chando.Show();
			sideBarStrip.Items.Remove(_emptyone);
			var sibutt = sideBarStrip.Items.Add(nom);
			var newpriv = new ChildDescriptor(chando, sibutt ,"Private", arg);
			newpriv.Button.Click += GeneralStripButtonClick;
			newpriv.Button.TextAlign = ContentAlignment.MiddleLeft;
			newpriv.Button.ImageAlign = ContentAlignment.MiddleLeft;
			newpriv.Button.Image = Resources.user_go;
			newpriv.Button.AutoSize = false;
			newpriv.Button.Width = 97;
			newpriv.Button.Height = 28;
			_childArray.Add(newpriv);
			newpriv.Button.Text = nom;
			sideBarStrip.Items.Add(_emptyone);
			_allDone.Set();
		}

		/// <summary>
		/// Returns the names of channel windows whose user list contains nick. The array is sized
		/// to all MDI children and the scan starts at index 1, so at most Length - 1 names are
		/// stored and a null follows them; callers loop until that null. With 4 children and nick
		/// on 2 channels the result is [a, b, null, null].
		/// </summary>
		public string[] GetUserChannels(string nick) {
			var chanlist = new string[MdiChildren.Length];
			var i = 0;
			for(var k = 1; k < MdiChildren.Length; k++) {
				if(MdiChildren[k].GetType() == typeof(ChanForm)) {
					if(((ChanForm)MdiChildren[k]).IsOn(nick)) {
						chanlist[i] = ((ChanForm)MdiChildren[k]).nom;
						i++;
					}
				}
			}
			return chanlist;
		}

		private void close_child(int toclose) {
			MdiChildren[toclose].Close();
		}

		/// <summary>
		/// Adds an event line to the channel window if one is open; unknown channels are ignored.
		/// </summary>
		public void actiononchan(string type, string from, string dest) {
			var c = GetChannel(dest);
			if(c != null)
				((ChanForm)c.Window).addevent(type, from, "");
		}

		public void actiononchan(string type, string from, string dest, string msg) {
			var c = GetChannel(dest);
			if(c != null)
				((ChanForm)c.Window).addevent(type, from, msg);
		}

		/// <summary>
		/// Titles the first MDI child, which is Status because it is created first in Load: host
		/// "h" and text "n" give "Status - h [n]".
		/// </summary>
		public async Task ChangeStatusText(string text) {
			MdiChildren[0].Text = "Status - " + _hostname + " [" + text + "]";
		}

		private void chgstatustext_sync(string text) {
			MdiChildren[0].Text = "Status - " + _hostname + " [" + text + "]";
		}

		/// <summary>
		/// Applies op, voice and half-op changes to a channel's user list. msg "+ov bob" gives sign
		/// "+", flags ["o", "v", null] and target "bob"; every flag is applied to the first
		/// argument only. Destinations that are not channels are ignored.
		/// </summary>
		public void Chgmode(string from, string dest, string msg) {
			while(msg.StartsWith(" "))
				msg = msg.TrimStart(" ".ToCharArray());
			if(dest.StartsWith("#")) {
				var plusmoins = msg[0].ToString();
				var mode = msg.Split(" ".ToCharArray());
				var oper = new string[mode[0].Length];
				for(var i = 1; i < mode[0].Length; i++)
					oper[i - 1] = mode[0][i].ToString();
				var c = GetChannel(dest);
				switch(plusmoins) {
					case "+":
						for(var p = 0; p < oper.Length; p++) {
							if(oper[p] == "o")
								((ChanForm)c.Window).opuser(mode[1]);
							if(oper[p] == "v")
								((ChanForm)c.Window).voiceuser(mode[1]);
							if(oper[p] == "h")
								((ChanForm)c.Window).halfopuser(mode[1]);
						}
						break;
					case "-":
						for(var p = 0; p < oper.Length; p++) {
							if(oper[p] == "o")
								((ChanForm)c.Window).deopuser(mode[1]);
							if(oper[p] == "v")
								((ChanForm)c.Window).devoice(mode[1]);
							if(oper[p] == "h")
								((ChanForm)c.Window).dehalfop(mode[1]);
						}
						break;
				}
			}
		}
		#endregion

		#region Received Events
		/// <summary>
		/// Called for each received chunk. Trailing NUL padding is removed, then a new parser is
		/// wired to this form's handlers and parses the chunk. A NullReferenceException from any
		/// handler, for example when a window lookup finds nothing, silently ends processing of
		/// that chunk.
		/// </summary>
		private async void MyIrcClient_onReceived(object sender, SocketsArgs e) {
			string lusocks = e.myreceivedtext;
			try {
				while(lusocks.EndsWith("\0")) lusocks = lusocks.TrimEnd("\0".ToCharArray());
				var monparser = new IRCParser();
				monparser.OnDCC += monparser_OnDCC;
				monparser.OnJoin += monparser_OnJoin;
				monparser.OnKick += monparser_OnKick;
				monparser.OnMode += monparser_OnMode;
				monparser.OnMsg += monparser_OnMsg;
				monparser.OnNick += monparser_OnNick;
				monparser.OnNotice += monparser_OnNotice;
				monparser.OnNumeric += monparser_OnNumeric;
				monparser.OnPart += monparser_OnPart;
				monparser.OnQuit += monparser_OnQuit;
				monparser.OnPing += monparser_OnPing;
				monparser.OnWelcome += monparser_OnWelcome;
				monparser.OnMotd += monparser_OnMotd;
				monparser.OnListStart += monparser_OnListStart;
				monparser.OnList += monparser_OnList;
				monparser.OnListEnd += monparser_OnListEnd;
				monparser.OnNames += monparser_OnNames;
				monparser.OnBanList += monparser_OnBanList;
				monparser.OnTopic += monparser_OnTopic;
				monparser.OnUnknownCommand += monparser_OnUnknownCommand;
				monparser.OnNick += monparser_OnNick;
				monparser.OnNoticeAuth += monparser_OnNoticeAuth;
				monparser.OnNickInUse += monparser_OnNickInUse;
				monparser.OnCtcp += monparser_OnCtcp;
				monparser.OnBadChannelKey += monparser_OnBadChannelKey;
				monparser.OnChannelIsFull += monparser_OnChannelIsFull;
				monparser.OnChanOpPrivNeeded += monparser_OnChanOpPrivNeeded;
				monparser.OnInviteOnlyChan += monparser_OnInviteOnlyChan;
				monparser.OnKeyAlreadySet += monparser_OnKeyAlreadySet;
				monparser.OnReplyWhoisUser += monparser_OnReplyWhoisUser;
				monparser.GlobalError += monparser_GlobalError;
				monparser.Parse(lusocks);
			}
			catch(NullReferenceException) {

			}
		}
		private void monparser_GlobalError(object sender, IrcFormatedMessage message) {
			MyStatus.WriteLine($"{(int)message.type} : {message.Message}");
		}

		private void monparser_OnReplyWhoisUser(object sender, IrcFormatedMessage message) {
			MyStatus.WriteLine("Whois Reply: " + message.Message);
		}

		private void monparser_OnKeyAlreadySet(object sender, IrcFormatedMessage message) {
			MyStatus.WriteLine("Key is already set for " + message.Message);
		}

		private void monparser_OnInviteOnlyChan(object sender, IrcFormatedMessage message) {
			MyStatus.WriteLine("Can't join " + message.Message + " because it is invite only.");
		}

		private void monparser_OnChanOpPrivNeeded(object sender, IrcFormatedMessage message) {
			var channame = GetChannel(message.Message);
			((ChanForm)channame.Window).addevent("", "", "You're not a channel operator");
		}

		private void monparser_OnChannelIsFull(object sender, IrcFormatedMessage message) {
			MyStatus.WriteLine("Channel is full: " + message.Message);
		}

		private void monparser_OnBadChannelKey(object sender, IrcFormatedMessage message) {
			MyStatus.WriteLine("Bad channel key:" + message.Message);
		}

		private void monparser_OnCtcp(object sender, IrcFormatedMessage message) {
			MyStatus.WriteLine($"[\u00034CTCP FROM{message.Origin}] :{message.Message}");

		}

		/// <summary>
		/// Records that the nickname is taken; the server text is shown in Status.
		/// </summary>
		private void monparser_OnNickInUse(object sender, IrcFormatedMessage message) {
			_nickInUsePending = true;
			MyStatus.WriteLine(message.Message);
		}

		private void monparser_OnNoticeAuth(object sender, IrcFormatedMessage message) {
			MyStatus.WriteLine(message.Message);
		}

		private void monparser_OnUnknownCommand(object sender, string command) {
			MyStatus.WriteLine("Warning Unknown Command: " + command);
		}

		private void monparser_OnTopic(object sender, EventTopicArgs e) {
			var chan = GetChannel(e.ChannelName);
			((ChanForm)chan.Window).changetopic(e.Topic);
		}

		/// <summary>
		/// The window's ClearBanListNextTime flag empties the list once, before the first entry of
		/// a new reply; later entries accumulate.
		/// </summary>
		private void monparser_OnBanList(object sender, IrcFormatedMessage message) {
			var chann = GetChannel(message.Origin);
			if(((ChanForm)chann.Window).ClearBanListNextTime) {
				((ChanForm)chann.Window).ClearBanList();
				((ChanForm)chann.Window).ClearBanListNextTime = false;
			}
			((ChanForm)chann.Window).AddToBanList(message.Message);
		}

		private void monparser_OnNames(object sender, IrcFormatedMessage message) {
			Fullist(message.Destination, message.Message);
		}

		/// <summary>
		/// Closes the list cycle started by monparser_OnListStart; _chanList must still exist at
		/// this point.
		/// </summary>
		private void monparser_OnListEnd(object sender, IrcFormatedMessage message) {
			_chanList.InUse = false;
			MyStatus.WriteLine("End of channels list.");
		}

		private async void monparser_OnList(object sender, IrcFormatedMessage message) {
			await OnListPoolCallBack(message);
		}

		/// <summary>
		/// Opens the list grid if none is shown and marks it in use so list rows can be added.
		/// </summary>
		private void monparser_OnListStart(object sender, IrcFormatedMessage message) {
			MyStatus.WriteLine("Getting channels list ...");
			CreateListChannelForm();
			_chanList.InUse = true;
		}

		private void monparser_OnMotd(object sender, IrcFormatedMessage message) {
			MyStatus.WriteLine(message.Message + Crlf);
		}

		/// <summary>
		/// The welcome reply ends registration, so DoCmd stops sending NICK directly from here on.
		/// </summary>
		private void monparser_OnWelcome(object sender, IrcFormatedMessage message) {
			MyStatus.WriteLine(message.Message + Crlf);
			_cnState = ConnectionState.Connected;
		}

		/// <summary>
		/// Answers the server ping with its own origin token, as IRC requires to keep the
		/// connection.
		/// </summary>
		private void monparser_OnPing(object sender, EventPingArgs e) {
			_myIrcClient.SendIrcCmd("PONG", "", e.Origin);
			MyStatus.WriteLine("-" + Crlf + "*** PING ? PONG!" + Crlf);
		}

		/// <summary>
		/// Removes the quitting user from every channel window they are in and logs the quit with
		/// its reason.
		/// </summary>
		private void monparser_OnQuit(object sender, EventQuitArgs e) {
			var nick = GetNickFromMask(e.Nick);
			var userchans = GetUserChannels(nick);
			for(var i = 0; userchans[i] != null; i++) {
				Deluser(userchans[i], nick);
				actiononchan("QUIT", nick, userchans[i], e.Reason);
			}
		}

		private void monparser_OnPart(object sender, EventPartArgs e) {
			var nick = GetNickFromMask(e.Nick);
			Deluser(e.Chan, nick);
			actiononchan("PART", nick, e.Chan);
		}

		private void monparser_OnNumeric(object sender, EventNumericArgs e) {
		}

		/// <summary>
		/// Shows a pop-up above the top of the screen and slides it down in 20 steps of 0, 1, ...,
		/// 19 pixels, 190 in all, from Top -150 to 40. It waits 10 ms between steps on the calling
		/// thread.
		/// </summary>
		private void ShowDccBox() {
			var dccbox = new DccPopUpForm();

			var slop = new ManualResetEvent(false);
			dccbox.StartPosition = FormStartPosition.Manual;
			dccbox.Top = -150;
			dccbox.Left = 50;
			dccbox.Show();
			for(var i = 0; i < 20; i++) {
				dccbox.Top += i;
				slop.WaitOne(10, false);
			}
		}

		/// <summary>
		/// Same slide as ShowDccBox, but takes the form as an object to match a thread start
		/// signature.
		/// </summary>
		private void GoDccBox(object dccfrm) {
			var dccbox = (DccPopUpForm)dccfrm;
			var slop = new ManualResetEvent(false);
			dccbox.StartPosition = FormStartPosition.Manual;
			dccbox.Top = -150;
			dccbox.Left = 50;
			dccbox.Show();
			for(var i = 0; i < 20; i++) {
				dccbox.Top += i;
				slop.WaitOne(10, false);
			}
		}

		/// <summary>
		/// Notices without an origin are not shown.
		/// </summary>
		private void monparser_OnNotice(object sender, IrcFormatedMessage message) {
			if(message.Origin != null)
				MyStatus.WriteLine("[\u00034NOTICE FROM" + message.Origin + "] :" + message.Message);
		}

		/// <summary>
		/// If the renamed user is this client, the Status title and Nickname follow the change.
		/// Every channel window listing the old nick renames the user and logs the change.
		/// </summary>
		private void monparser_OnNick(object sender, EventNickArgs e) {
			var nick = GetNickFromMask(e.OldNick);
			if(nick == Nickname) {
				ChangeStatusText(e.NewNick);
				Nickname = e.NewNick;
			}
			var userchan = GetUserChannels(nick);
			for(var i = 0; userchan[i] != null; i++) {
				Chguser(userchan[i], nick, e.NewNick);
				actiononchan("NICK", nick, userchan[i], e.NewNick);
			}
		}

		/// <summary>
		/// Messages addressed to Nickname go to a private window for the sender; others go to the
		/// channel named in the destination. A CTCP VERSION request is answered by a NOTICE
		/// carrying Version and the runtime version parts run together: Major 4, MajorRevision 0,
		/// Minor 0 and MinorRevision 1 give "4001".
		/// </summary>
		private void monparser_OnMsg(object sender, IrcFormatedMessage message) {
			//CTCP VERSION REQUEST
			if(message.Message.StartsWith("\u0001VERSION\u0001 ")) {
				SendNoticeToServer("\u0001VERSION SoldaNex! v" + GetSoldaNexVersion() + " .NET (" + Environment.Version.Major + Environment.Version.MajorRevision + Environment.Version.Minor + Environment.Version.MinorRevision + ") \u0001", GetNickFromMask(message.Origin)
					);
				MyStatus.WriteLine("-" + Crlf + "*** CTCP VERSION RECEIVED FROM " + GetNickFromMask(message.Origin) + Crlf);
			}
			else {
				if(message.Destination == Nickname)
					PutOnPrivate(GetNickFromMask(message.Origin), message.Message);
				else PutOnChan(message.Destination, GetNickFromMask(message.Origin), message.Message);
			}
		}

		/// <summary>
		/// The target is passed through GetNickFromMask, and the event line is skipped when the
		/// target is this client's own nick.
		/// </summary>
		private void monparser_OnMode(object sender, EventModeArgs e) {
			var dest = GetNickFromMask(e.Destination);
			Chgmode(e.Origin, dest, e.Modes);
			if(dest != Nickname)
				actiononchan("MODE", e.Origin, dest, e.Modes);
		}

		/// <summary>
		/// Deluser skips this client's nick, so being kicked leaves its own entry and logs
		/// KICKEDME. Other kicks log the victim and the reason joined by a tab.
		/// </summary>
		private void monparser_OnKick(object sender, EventKickArgs e) {
			Deluser(e.Chan, e.Nick);
			if(e.Nick == Nickname)
				actiononchan("KICKEDME", GetNickFromMask(e.Origin), e.Chan, e.Reason);
			else actiononchan("KICK", GetNickFromMask(e.Origin), e.Chan, e.Nick + "\t" + e.Reason);
		}

		/// <summary>
		/// When this client joins, a new channel window is made; anyone else who joins is added to
		/// that window's user list.
		/// </summary>
		private void monparser_OnJoin(object sender, EventJoinArgs e) {
			var userNick = GetNickFromMask(e.Nick);
			if(userNick == Nickname) {
				CreateChannel(e.Chan);
			}
			else {
				Newcomer(e.Chan, userNick);
				actiononchan("JOIN", userNick, e.Chan);
			}

		}

		/// <summary>
		/// Asks the user first. On OK a background thread receives the file, while the progress bar
		/// is reset and shown and a balloon is displayed for 60 s. BeginInvoke queues these UI
		/// changes so the handler does not wait for them.
		/// </summary>
		private void monparser_OnDCC(object sender, EventDCCArgs e) {
			var userrep = MessageBox.Show(GetNickFromMask(e.Origin) + " sends you" + e.FileName,
										"DCC Send",
										MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
			if(userrep != DialogResult.OK) return;

			var dconn = new Thread(DccWork) { IsBackground = true };
			dconn.Start(e);
			BeginInvoke((MethodInvoker)(() => {
				toolStripProgressBar1.Value = 0;
			}));
			BeginInvoke((MethodInvoker)(() => {
				toolStripProgressBar1.Visible = true;
				dccToolTip.SetToolTip(statusStrip1, "Accept ?");
				dccToolTip.Show("Accept ?", this, new Point(Size.Width / 2, Size.Height / 2), 60000);
			}));
		}

		/// <summary>
		/// Runs on the DCC thread: it builds a DccClient from the offer and starts receiving. Its
		/// events reach the UI through the handlers below.
		/// </summary>
		private void DccWork(object args) {
			var evet = (EventDCCArgs)args;
			var client = new DccClient(evet.FileName, evet.Address, evet.Port, evet.Size);
			client.OnStartReceive += Dcc_OnStartReceive;
			client.OnError += Dcc_OnError;
			client.OnFileExists += Dcc_OnFileExists;
			client.OnProgress += Dcc_OnProgress;
			client.OnFinished += Dcc_OnFinished;
			client.StartReceive();
		}

		private void Dcc_OnFinished(object sender, EventArgs e) {
			Invoke((MethodInvoker)(() => {
				statusStrip1.Items.Add("finished");
				toolStripProgressBar1.Visible = false;
			}));
		}

		/// <summary>
		/// Maps a percentage onto the 0-1000 bar: 45 percent gives 45 * 1000 / 100 = 450. Invoke
		/// runs the update on the UI thread because the DCC thread raises this event.
		/// </summary>
		private void Dcc_OnProgress(object sender, IrcNetLib.DCC.EventProgressArgs e) {
			Invoke((MethodInvoker)(() => {
				toolStripProgressBar1.Value = Convert.ToInt32(e.Percent * toolStripProgressBar1.Maximum / 100F);
				toolStripProgressBar1.ToolTipText = e.BytePerSec + "KB/sec";
			}));
		}

		private void Dcc_OnFileExists(object sender, EventArgs e) {

		}

		private void Dcc_OnError(object sender, EventArgs e) {
			MyStatus.WriteLine("*** Error on connecting to DCC host");

		}

		private void Dcc_OnStartReceive(object sender, EventArgs e) {
			toolStripProgressBar1.ToolTipText = "On Progress";
		}

		private async Task OnListPoolCallBack(object context) {
			var message = (IrcFormatedMessage)context;
			await FullListChan(message);
		}

		/// <summary>
		/// Adds one reply row to the grid and completes synchronously.
		/// </summary>
		private Task FullListChan(object objectArgs) {
			var data = (IrcFormatedMessage)objectArgs;
			_chanList.AddChan(data.Destination, data.Origin, data.Message);
			return Task.CompletedTask;
		}

		/// <summary>
		/// Creates the grid and its side-bar button on the UI thread through Invoke, and only when
		/// none is displayed. Image 8 of mesimages is its icon. ChannelListDisp stops a second LIST
		/// from creating another grid.
		/// </summary>
		private void CreateListChannelForm() {
			if(!ChannelListDisp) {
				Invoke((MethodInvoker)(() => {
					sideBarStrip.Items.Remove(_emptyone);
					var sec = new GriddedChannelList();
					var ssec = sideBarStrip.Items.Add("List");
					var newsec = new ChildDescriptor(sec, ssec, "CList", null);
					_childArray.Add(newsec);
					newsec.Button.Text = "Channel list";
					newsec.Button.Image = mesimages.Images[8];
					newsec.Button.TextAlign = ContentAlignment.MiddleLeft;
					newsec.Button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
					newsec.Button.Size = new Size(102, 26);
					newsec.Button.ImageAlign = ContentAlignment.TopLeft;
					newsec.Button.ImageTransparentColor = Color.White;
					newsec.Button.ImageScaling = ToolStripItemImageScaling.None;
					newsec.Button.Click += GeneralStripButtonClick;
					sec.MdiParent = this;
					sec.Show();
					ChannelListDisp = true;
					_chanList = sec;
					sideBarStrip.Items.Add(_emptyone);
				}));
			}
		}

		/// <summary>
		/// Extracts the nick from a prefix. In ":bob!u@h" the '!' is at index 4, so Substring(1, 3)
		/// returns "bob"; the first character is always dropped. A string without '!' is returned
		/// unchanged.
		/// </summary>
		public static string GetNickFromMask(string mask) {
			//return if no mask given
			if(!mask.Contains('!')) return mask;
			var n = mask.IndexOf('!');
			return mask.Substring(1, n - 1);
		}
		#endregion

		#region Window/Channel Managements

		/// <summary>
		/// These lookups return the first matching descriptor, or null when none matches.
		/// </summary>
		private ChildDescriptor GetChannelList() {
			var listofchan = _childArray.Where(c => c.Type == "CList");
			return listofchan.Count() > 0 ? listofchan.First() : null;
		}

		private ChildDescriptor GetPrivate(Form win) {
			var listofpriv = _childArray.Where(c => c.Type == "Private" && c.Window == win);
			return listofpriv.Count() > 0 ? listofpriv.First() : null;
		}

		private ChildDescriptor GetPrivate(string name) {
			var listofpriv = _childArray.Where(c => c.Type == "Private" && ((PrivateChildArguments)c.Arguments).Name == name);
			return listofpriv.Count() > 0 ? listofpriv.First() : null;
		}

		private ChildDescriptor GetChild(Form win) {
			var foundedchild = _childArray.Where(c => c.Type != "Status" && c.Window == win);
			return foundedchild.Count() > 0 ? foundedchild.First() : null;
		}

		private List<ChildDescriptor> GetAllChild() {
			var founded = _childArray.Where(c => c.Type != "Status");
			var liste = new List<ChildDescriptor>();
			foreach(var item in founded) {
				liste.Add(item);
			}
			return liste;
		}

		private List<ChildDescriptor> GetAllChannel() {
			var founded = _childArray.Where(c => c.Type == "Channel");
			var liste = new List<ChildDescriptor>();
			foreach(var item in founded) {
				liste.Add(item);
			}
			return liste;
		}

		/// <summary>
		/// Unlike the name lookup, these two use First and throw when nothing matches.
		/// </summary>
		private ChildDescriptor GetChannel(ToolStripItem butt)
		{
			var listofchan = _childArray.Where(c => c.Button == butt);
			return listofchan.First();
		}

		private ChildDescriptor GetChannel(Form win) {
			var listofchan = _childArray.Where(c => c.Window == win);
			return listofchan.First();
		}

		/// <summary>
		/// Names are lowercased before comparing. If nothing matches, the thread blocks for up to
		/// 250 ms and searches once more before returning null.
		/// </summary>
		private ChildDescriptor GetChannel(string name) {
			name = name.ToLower();
			var listofchan = _childArray.Where(c => c.Type == "Channel" && ((ChannelChildArguments)c.Arguments).Name == name);
			if(listofchan.Count() > 0) return listofchan.First();
			Monitor.Enter(this);
			Monitor.Wait(this, 250);
			Monitor.Exit(this);
			listofchan = _childArray.Where(c => c.Type == "Channel" && ((ChannelChildArguments)c.Arguments).Name == name);
			if(listofchan.Count() > 0) return listofchan.First();
			return null;
		}

		/// <summary>
		/// This client's own nick is never removed; an IndexOutOfRangeException from the window is
		/// swallowed.
		/// </summary>
		private void Deluser(string channel, string nick) {
			try {
				if(nick != Nickname)
					((ChanForm)GetChannel(channel).Window).removeuser(nick);
			}
			catch(IndexOutOfRangeException) {
			}
		}

		private void Chguser(string channel, string old, string newnick) {
			((ChanForm)GetChannel(channel).Window).chguser(old, newnick);
		}

		private void Newcomer(string channel, string nick) {
			var newcomer = new IrcUser(nick);
			((ChanForm)GetChannel(channel).Window).adduser(newcomer);
		}

		#endregion

		#region ChildWindows Management

		// Put to the right window

		private void PutOnPrivate(string from, string msg) {
			var pv = GetPrivate(from);
			if(pv != null) {
				pv.Window.Invoke((MethodInvoker)(() => ((PrivateForm)pv.Window).addmsg(from, msg)));
			}
			else {
				// The call registers the window synchronously, so the retry finds it and delivers
				// the message through Invoke.
				CreatePvChan(from);
				PutOnPrivate(from, msg);
			}
		}

		private void PutOnChan(string destination, string from, string toput) {

			//Treat the current message

			var c = GetChannel(destination);

			// Messages for channels without a window are dropped.
			if(c==null)return;
				PutOnChan_sync(((ChanForm)c.Window), from, toput);

		}

		private void PutOnChan_sync(ChanForm win, string from, string toput) {
			win.AddMessage(from, toput);

		}

		private void Fullist(string destination, string lesnoms) { 
			var c = GetChannel(destination);
				fullist_sync(destination, lesnoms);
		}

		/// <summary>
		/// Splits the names reply on single spaces and hands every token, prefixes included, to the
		/// window as an IrcUser.
		/// </summary>
		private void fullist_sync(string destination, string msg) {
			var c = GetChannel(destination);
			var noms = msg.Split(new[] { ' ' });
			var ui = new IrcUser[noms.Length];
			for(var i = 0; i < noms.Length; i++)
				ui[i] = new IrcUser(noms[i]);
			((ChanForm)c.Window).putlist(ui);
		}
		#endregion
		#region Windows/Window Manageents

		/// <summary>
		/// Unregisters a private window and its button; the form itself is not closed here.
		/// </summary>
		public void KillPrivate(Form win) {
			var chform = GetPrivate(win);
			if(chform == null)
				return;
			sideBarStrip.Items.Remove(chform.Button);
			_childArray.Remove(chform);
		}

		/// <summary>
		/// Does the same for any child except Status; Disconnect uses it for channels.
		/// </summary>
		public void KillChild(Form win) {
			var chform = GetChild(win);
			if(chform == null)
				return;
			sideBarStrip.Items.Remove(chform.Button);
			_childArray.Remove(chform);
		}

		/// <summary>
		/// Unregisters and disposes the list grid, then clears _chanList and ChannelListDisp so the
		/// next LIST builds a fresh one. Finally it asks Windows to trim the working set; passing
		/// -1 for both sizes requests as much trimming as possible.
		/// </summary>
		public void KillChannelList(Form win) {
			var chform = GetChannelList();
			if(chform == null) return;
			sideBarStrip.Items.Remove(chform.Button);
			_childArray.Remove(chform);
			_chanListWr = new WeakReference(_chanList);
			_chanList.Dispose();
			_chanList = null;
			ChannelListDisp = false;
			// Kernel32 is Windows only: where it is missing (Mono on Linux) the trim is skipped.
			try {
				SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, (IntPtr)(-1), (IntPtr)(-1));
			}
			catch(TypeLoadException) {
			}
		}

		public void KillChannel(Form win) {
			var chform = GetChannel(win);
			if(chform != null) {
				sideBarStrip.Items.Remove(chform.Button);
				_childArray.Remove(chform);
			}
		}

		/// <summary>
		/// Status uses the designer's first side-bar button (Items[0]) and is shown first, so it
		/// becomes MdiChildren[0], which ChangeStatusText and ToolStripButton1Click rely on.
		/// </summary>
		private void CreateStatus() {
			var chando = new ChildDescriptor(new StatusForm(this), sideBarStrip.Items[0], "Status", null);
			chando.Window.MdiParent = this;
			_childArray.Add(chando);
			chando.Window.Show();
		}

		private void CreateChannel(string nomchannel) {
			var nomclean = nomchannel;
			// The order matters for "#a\r\n": trimming '\n' and then '\r' gives "#a", while the
			// other order would leave "#a\r". The window gets the untrimmed name, the button and
			// the lookup name the trimmed one.
			nomclean = nomclean.TrimEnd('\n');
			nomclean = nomclean.TrimEnd('\r');
			sideBarStrip.Items.Remove(_emptyone);
			var chanmdi = new ChanForm(this, nomchannel, MdiChildren.Length, new ChannelStyle());
			chanmdi.MdiParent = this;
			var nc = new ChildDescriptor(chanmdi, sideBarStrip.Items.Add(nomclean), "Channel", new ChannelChildArguments(nomclean));
			_childArray.Add(nc);
			nc.Button.TextAlign = ContentAlignment.MiddleLeft;
			nc.Button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
			nc.Button.Size = new Size(102, 26);
			nc.Button.ImageAlign = ContentAlignment.TopLeft;
			nc.Button.Image = Resources.application_view_detail;
			nc.Button.ImageTransparentColor = Color.White;
			nc.Button.ImageScaling = ToolStripItemImageScaling.None;
			nc.Button.Click += GeneralStripButtonClick;
			nc.Window.Show();
			sideBarStrip.Items.Add(_emptyone);
			_nbenfants++;
		

			XmlTextReader xr = null;
			try {
				xr = new XmlTextReader(nomclean + ".log.xml");
			}
			catch(FileNotFoundException) {

			}
			if(xr != null) {
			}
		}

		private void Action_onWroteMD5(object sender, EventArgs e) {
			if(CurrMd5 != null)
				MyStatus.WriteLine(CurrMd5);
		}

		/// <summary>
		/// Resets the colour of the first side-bar item whose text equals from.
		/// </summary>
		public void FlushSigNewMsg(string from) {
			var i = 0;
			while(sideBarStrip.Items[i].Text != from)
				i++;
			sideBarStrip.Items[i].ForeColor = Color.Black;
		}

		/// <summary>
		/// Turns the channel's button red when its window is not the active one;
		/// MainForm_MdiChildActivate turns it back to black.
		/// </summary>
		public void SigNewMsg(string from) {
			var c = GetChannel(from);
			if(ActiveMdiChild != c.Window) {
				c.Button.ForeColor = Color.Red;
			}
		}

		/// <summary>
		/// Index 2 of the File menu is the Connect item.
		/// </summary>
		private void Disableconnect() {
			fileToolStripMenuItem.DropDownItems[2].Enabled = false;
		}

		/// <summary>
		/// Unchecks every plain button on the side bar, then checks the one for myChild, so only
		/// that button stays checked.
		/// </summary>
		public void ClickSwitch(ChildDescriptor myChild) {
			foreach(ToolStripItem item in sideBarStrip.Items) {
				if(item.GetType() == typeof(ToolStripButton))
					(item as ToolStripButton).Checked = false;
			}
			(myChild.Button as ToolStripButton).Checked = true;
		}

		/// <summary>
		/// Highlights the child's button and brings its window forward; First throws if the button
		/// has no descriptor.
		/// </summary>
		public void Getfocus(ToolStripButton tofocus) {
			var child = _childArray.Where(c => c.Button == tofocus).First();
			ClickSwitch(child);
			// Mono raises MdiChildActivate again for the child that is already active.
			if(ActiveMdiChild != child.Window)
				ActivateMdiChild(child.Window);
			child.Window.Focus();
		}
		#endregion

		#region GUI Actions

		public event ThreadWroteMd5Handler OnWroteMd5;

		public delegate void ThreadWroteMd5Handler(object sender, EventArgs e);

		/// <summary>
		/// Creates Status before anything else so it is MdiChildren[0], then fills the server menu.
		/// </summary>
		private void MainFormLoad(object sender, EventArgs e) {
			CreateStatus();
			PopulateServersList("ServersList.xml");
		}

		/// <summary>
		/// Connects to the remembered host and port with no password. The menu item and the toolbar
		/// button share this handler while disconnected.
		/// </summary>
		private void ConnectToolStripMenuItemClick(object sender, EventArgs e) {
			Createsocket(_hostname, _port);
			_myIrcClient.Connect("");
		}

		private void ConnectToPreviousServerToolStripMenuItemClick(object sender, EventArgs e) {
			Createsocket(_hostname, _port);
			_myIrcClient.Connect("");
		}

        /// <summary>
        /// Registration order is PASS (only when a password was given), then NICK, then USER. The
        /// state becomes Connecting so a NICK typed before the welcome is sent directly. Reading
        /// starts after these commands are sent; then the UI switches to connected, the host and
        /// port are saved as the previous server, and a ping engine starts.
        /// </summary>
        private void MyIrcClient_onConnected(object sender, ConnectedArgs e) {
			if(!String.IsNullOrWhiteSpace(e.ServerPassword)) {
				_myIrcClient.SendIrcCmd("PASS", "", e.ServerPassword);
			}
			
			_cnState = ConnectionState.Connecting;
			_myIrcClient.SendIrcCmd("NICK", "", " " + Nickname);
			_myIrcClient.SendIrcCmd("USER", "", "localname " + _myIrcClient.GetLocalAdress() + " " + _myIrcClient.Hostname + " :SoldaNex! IRC ");

			_myIrcClient.ReceiveText();
				ChangeStatusText(Nickname);
			MakeBehaviourConnected(true);
			CONFIG c = new CONFIG();
			OptionsFactory of = new OptionsFactory();
			c = of.CurrentConfig;
			// Stored as text, which the constructor's TryParse reads back.
			c.PREVPORT = _myIrcClient.Port.ToString();
			c.PREVSERV = _myIrcClient.Hostname;
			of.CurrentConfig = c;
			PingEngine = new PingEngine(_myIrcClient.Hostname, _myIrcClient.Port, 10000);
			PingEngine.PingDone += PingEngine_PingDone;
			PingEngine.Start();
		}

		private void PingEngine_PingDone(object sender, PingEngineArgs args) {
			tsItemPing.Text =$"{args.RoundTripTime}Ms";
		}

		private async Task MakeBehaviourConnected(bool state) {
			MakeBehaviourConnected_sync(state);
		}

		/// <summary>
		/// Toggles the status split button (Items[1]) text and icon, the menu items and the "Join
		/// ..." drop-down. The toolbar button's Click handler is swapped, removing the old one
		/// before adding the new one, so a click connects when disconnected and disconnects when
		/// connected.
		/// </summary>
		private void MakeBehaviourConnected_sync(bool state) {
			if(state) {
				statusStrip1.Items[1].Text = "ClientConnected";
				statusStrip1.Items[1].Image = mesimages.Images[1];
				_emptyone.Enabled = true;
				disconnectToolStripMenuItem.Enabled = true;
				connectToolStripMenuItem.Enabled = false;
				tsConnectDisconnectButton.Image = Resources.lightning_delete;
				tsConnectDisconnectButton.ToolTipText = "Disconnect";
				tsConnectDisconnectButton.Click -= ConnectToolStripMenuItemClick;
				tsConnectDisconnectButton.Click += disconnectToolStripMenuItem_Click;
			}
			else {
				statusStrip1.Items[1].Text = "Not ClientConnected";
				statusStrip1.Items[1].Image = mesimages.Images[0];
				_emptyone.Enabled = false;
				disconnectToolStripMenuItem.Enabled = false;
				connectToolStripMenuItem.Enabled = true;
				tsConnectDisconnectButton.Image = Resources.lightning;
				tsConnectDisconnectButton.Click -= disconnectToolStripMenuItem_Click;
				tsConnectDisconnectButton.Click += ConnectToolStripMenuItemClick;
			}
		}

		private void Action_onJoin(object sender, EventArgs e) {

		}

		/// <summary>
		/// Each channel, private and list button uses this to activate its window.
		/// </summary>
		private void GeneralStripButtonClick(object sender, EventArgs e) {
			var bou = (ToolStripButton)sender;
			Getfocus(bou);
		}

		/// <summary>
		/// Handles the Status button; MdiChildren[0] is the Status window.
		/// </summary>
		private void ToolStripButton1Click(object sender, EventArgs e) {
			Getfocus((ToolStripButton)sender);
			MdiChildren[0].Focus();
		}

		/// <summary>
		/// The Checked state and the toolbar's visibility change together.
		/// </summary>
		private void ToolbarToolStripMenuItemClick(object sender, EventArgs e) {
			if(toolbarToolStripMenuItem.Checked) {
				toolStrip1.Visible = false;
				toolbarToolStripMenuItem.Checked = false;
			}
			else {
				toolStrip1.Visible = true;
				toolbarToolStripMenuItem.Checked = true;
			}
		}

		private void SwitchbarToolStripMenuItemClick(object sender, EventArgs e) {
			if(switchbarToolStripMenuItem.Checked) {
				sideBarStrip.Visible = false;
				switchbarToolStripMenuItem.Checked = false;
			}
			else {
				sideBarStrip.Visible = true;
				switchbarToolStripMenuItem.Checked = true;
			}
		}

		/// <summary>
		/// Sends a JOIN for the channel typed in the prompt, "#test" by default; this needs an open
		/// client.
		/// </summary>
		private void OtherChannelToolStripMenuItemClick(object sender, EventArgs e) {
			_myIrcClient.SendIrcCmd("JOIN", "", InputBox("Which Channel ?", "SoldaNex!", "#test"));
		}

		/// <summary>
		/// Sends QUIT if connected. With no client the NullReferenceException is swallowed, so
		/// closing always proceeds.
		/// </summary>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e) {
			try {
				if(_myIrcClient.Connected)
					_myIrcClient.SendIrcCmd("QUIT", "", "SoldaNex!");
			}
			catch(NullReferenceException) {

			}
		}

		private void toolStrip1_Click(object sender, EventArgs e) {

		}

		private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {

		}


		private void tileToolStripMenuItem_Click(object sender, EventArgs e) {
			LayoutMdi(MdiLayout.TileVertical);
		}

		private void ascaToolStripMenuItem_Click(object sender, EventArgs e) {
			LayoutMdi(MdiLayout.Cascade);
		}

		/// <summary>
		/// Activating a window by any means resets its button colour and syncs the side-bar
		/// selection; GetChild excludes Status.
		/// </summary>
		private void MainForm_MdiChildActivate(object sender, EventArgs e) {
			var c = GetChild(ActiveMdiChild);
			if(c != null) {
				c.Button.ForeColor = Color.Black;
				Getfocus((ToolStripButton)c.Button);
			}
		}

		private void disconnectToolStripMenuItem_Click(object sender, EventArgs e) {
			Disconnect();
		}

		private void aboutSoldaNexToolStripMenuItem_Click(object sender, EventArgs e) {
			var abf = new AboutForm(Version);
			abf.Show();
		}

		/// <summary>
		/// The dialog is modal, so the server menu is rebuilt only after the options may have
		/// changed.
		/// </summary>
		private void optionsToolStripMenuItem_Click(object sender, EventArgs e) {
			var of = new OptionsForm();
			of.ShowDialog();
			PopulateServersList("ServersList.xml");
		}

		private void toolStripProgressBar1_DoubleClick(object sender, EventArgs e) {
			toolStripProgressBar1.Visible = false;
		}

		private void dccToolTip_Popup(object sender, PopupEventArgs e) {

		}

		/// <summary>
		/// Process.Start on a folder path opens it in the shell. Any failure is reported in Status
		/// and gives null.
		/// </summary>
		private System.Diagnostics.Process OpenFolder(string path) {
			try {
				return System.Diagnostics.Process.Start(path);
			}
			catch(Exception) {

				MyStatus.WriteLine("Download folder not found ...");
			}
			return null;
		}

		private void toolStripButton4_Click_1(object sender, EventArgs e)
		{
			OpenFolder(_dataFolder  + @"\Received\");
		}

		/// <summary>
		/// Clicking the tray icon hides or shows the main window.
		/// </summary>
		private void notifyIcon1_MouseClick(object sender, MouseEventArgs e) {
			this.Visible = !this.Visible;
		}

		/// <summary>
		/// Opens the alias editor modally. Afterwards the collection setter rebuilds the alias
		/// factory from the returned list, which is then saved.
		/// </summary>
		private void AliasesToolStripButton_Click(object sender, EventArgs e)
		{
			EditorForm editFrm = new EditorForm(AliasFileCollection);
			editFrm.OnMainBackColorChanged += edForm_OnMainBackColorChanged;
			editFrm.OnMainBackImageChanged += edForm_OnMainBackImageChanged;
			editFrm.OnMainImgModeChanged += edForm_OnMainImgModeChanged;
			editFrm.ShowDialog();
			AliasFileCollection = editFrm.FileList;

			WriteAliasFileToXml();
		}

		private void edForm_OnMainImgModeChanged(object sender, ImageLayout layout) {
			this.BackgroundImageLayout = layout;
		}

		/// <summary>
		/// Loads the image from the chosen file and sets it as the form background.
		/// </summary>
		private void edForm_OnMainBackImageChanged(object sender, string filePath) {
			Bitmap bmp = new Bitmap(filePath);
			this.BackgroundImage = bmp;
		}

		private void edForm_OnMainBackColorChanged(object sender, Color c)
		{
			this.BackColor = c;
		}

		/// <summary>
		/// Draws a black outline around the side bar's bounds straight onto the form surface. The
		/// outline is not repainted, so the next redraw of that area removes it. A drag counts as
		/// started until the next mouse release on the form.
		/// </summary>
		private void toolStrip2_MouseDown(object sender, MouseEventArgs e) {
			var sidebarRect = new Rectangle(sideBarStrip.Location.X, sideBarStrip.Location.Y, sideBarStrip.Width, sideBarStrip.Height);
			var p = new Pen(System.Drawing.Brushes.Black);
			p.Brush = Brushes.Black;
			p.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			Graphics g = this.CreateGraphics();
			g.DrawRectangle(p, sidebarRect);
			g.Dispose();
			p.Dispose();
			_dragStarted = true;
		}

		private void MainForm_MouseUp(object sender, MouseEventArgs e) {
			_dragStarted = false;
		}

		/// <summary>
		/// Docks the side bar along the top with a horizontal layout and a height of 90.
		/// </summary>
		private void topToolStripMenuItem_Click(object sender, EventArgs e) {
			sideBarStrip.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
			sideBarStrip.Dock = DockStyle.Top;
			sideBarStrip.Size = new Size(100, 90);
		}

		/// <summary>
		/// Requests the channel list from the server.
		/// </summary>
		private void tsButtonChannels_Click(object sender, EventArgs e) {
			GetChanList();
		}
		#endregion

		private void toolStripStatusLabel4_Click(object sender, EventArgs e) {

		}
	}
}
