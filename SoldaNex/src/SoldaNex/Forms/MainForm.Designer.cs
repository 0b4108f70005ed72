namespace SoldaNex.Forms {
	partial class MainForm {
		private System.Windows.Forms.ImageList mesimages;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
		private System.Windows.Forms.ToolStripMenuItem switchbarToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolbarToolStripMenuItem;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
		private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem connectToPreviousServerToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem connectToToolStripMenuItem;
		private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton1;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem selectServerToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem disconnectToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem serverListToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem windowToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ttooToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Diagnostics.EventLog eventLog1;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.ToolStripMenuItem tileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ascaToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem testToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aboutSoldaNexToolStripMenuItem;
		private System.Windows.Forms.ToolStripStatusLabel tsItemPing;
		private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
		private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton2;
		private System.Windows.Forms.ToolStripMenuItem setNickToToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem nAToolStripMenuItem;
		private System.Windows.Forms.ToolTip dccToolTip;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton tsConnectDisconnectButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton toolStripButton3;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton toolStripButton4;
		private System.Windows.Forms.NotifyIcon notifyIcon1;
		private System.Windows.Forms.ToolStripButton toolStripButton5;
		private System.Windows.Forms.ToolStripButton toolStripButton6;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton AliasesToolStripButton;
		private System.Windows.Forms.ToolStrip sideBarStrip;
		private System.Windows.Forms.ToolStripButton toolStripButton1;
		private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
		private System.Windows.Forms.ToolStripMenuItem fav1ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem fav2ToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
		private System.Windows.Forms.ToolStripMenuItem otherChannelToolStripMenuItem;
		private System.Windows.Forms.ContextMenuStrip sideBarMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem sideBarPositionToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
		private System.Windows.Forms.ToolStripMenuItem hideSideToolStripMenuItem;
		private System.Windows.Forms.ContextMenuStrip mainContextStrip;
		private System.Windows.Forms.ToolStripMenuItem setBackgroundImageToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem topToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem bottomToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem leftToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem rightToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton tsButtonChannels;

		protected override void Dispose(bool disposing) {
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
			this.connectToPreviousServerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
			this.connectToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.testToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
			this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
			this.tsItemPing = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripSplitButton2 = new System.Windows.Forms.ToolStripSplitButton();
			this.setNickToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.nAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.serverListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.disconnectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.selectServerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolbarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.switchbarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ttooToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.windowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ascaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutSoldaNexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mesimages = new System.Windows.Forms.ImageList(this.components);
			this.eventLog1 = new System.Diagnostics.EventLog();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.dccToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.tsConnectDisconnectButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.AliasesToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.tsButtonChannels = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
			this.fav1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fav2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
			this.otherChannelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.sideBarStrip = new System.Windows.Forms.ToolStrip();
			this.sideBarMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.sideBarPositionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.topToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.bottomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.leftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.rightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
			this.hideSideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mainContextStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.setBackgroundImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStrip1.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.eventLog1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.toolStrip1.SuspendLayout();
			this.sideBarStrip.SuspendLayout();
			this.sideBarMenuStrip.SuspendLayout();
			this.mainContextStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripStatusLabel1,
			this.toolStripSplitButton1,
			this.toolStripProgressBar1,
			this.toolStripStatusLabel2,
			this.toolStripStatusLabel3,
			this.tsItemPing,
			this.toolStripSplitButton2});
			this.statusStrip1.Location = new System.Drawing.Point(0, 649);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(952, 22);
			this.statusStrip1.TabIndex = 1;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(99, 17);
			this.toolStripStatusLabel1.Text = "Welcome to  SoldaNex!";
			// 
			// toolStripSplitButton1
			// 
			this.toolStripSplitButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.connectToPreviousServerToolStripMenuItem,
			this.toolStripMenuItem4,
			this.connectToToolStripMenuItem});
			this.toolStripSplitButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitButton1.Image")));
			this.toolStripSplitButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripSplitButton1.Name = "toolStripSplitButton1";
			this.toolStripSplitButton1.Size = new System.Drawing.Size(123, 20);
			this.toolStripSplitButton1.Text = "Not ClientConnected!";
			// 
			// connectToPreviousServerToolStripMenuItem
			// 
			this.connectToPreviousServerToolStripMenuItem.Name = "connectToPreviousServerToolStripMenuItem";
			this.connectToPreviousServerToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
			this.connectToPreviousServerToolStripMenuItem.Text = "Connect to previous server";
			this.connectToPreviousServerToolStripMenuItem.Click += new System.EventHandler(this.ConnectToPreviousServerToolStripMenuItemClick);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(212, 6);
			// 
			// connectToToolStripMenuItem
			// 
			this.connectToToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.connectToToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.testToolStripMenuItem});
			this.connectToToolStripMenuItem.Name = "connectToToolStripMenuItem";
			this.connectToToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
			this.connectToToolStripMenuItem.Text = "Connect to ...";
			// 
			// testToolStripMenuItem
			// 
			this.testToolStripMenuItem.Name = "testToolStripMenuItem";
			this.testToolStripMenuItem.Size = new System.Drawing.Size(93, 22);
			this.testToolStripMenuItem.Text = "test";
			// 
			// toolStripProgressBar1
			// 
			this.toolStripProgressBar1.Maximum = 1000;
			this.toolStripProgressBar1.Name = "toolStripProgressBar1";
			this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 16);
			this.toolStripProgressBar1.Step = 1;
			this.toolStripProgressBar1.ToolTipText = "DCC : ";
			this.toolStripProgressBar1.Value = 450;
			this.toolStripProgressBar1.Visible = false;
			this.toolStripProgressBar1.DoubleClick += new System.EventHandler(this.toolStripProgressBar1_DoubleClick);
			// 
			// toolStripStatusLabel2
			// 
			this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
			this.toolStripStatusLabel2.Size = new System.Drawing.Size(34, 17);
			this.toolStripStatusLabel2.Text = "Ping:";
			// 
			// toolStripStatusLabel3
			// 
			this.toolStripStatusLabel3.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedInner;
			this.toolStripStatusLabel3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
			this.toolStripStatusLabel3.Size = new System.Drawing.Size(0, 17);
			this.toolStripStatusLabel3.Text = "toolStripStatusLabel3";
			// 
			// tsItemPing
			// 
			this.tsItemPing.Name = "tsItemPing";
			this.tsItemPing.Size = new System.Drawing.Size(32, 17);
			this.tsItemPing.Text = "0 Ms";
			this.tsItemPing.Click += new System.EventHandler(this.toolStripStatusLabel4_Click);
			// 
			// toolStripSplitButton2
			// 
			this.toolStripSplitButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripSplitButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.setNickToToolStripMenuItem});
			this.toolStripSplitButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitButton2.Image")));
			this.toolStripSplitButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripSplitButton2.Name = "toolStripSplitButton2";
			this.toolStripSplitButton2.Size = new System.Drawing.Size(89, 20);
			this.toolStripSplitButton2.Text = "Fast Options";
			this.toolStripSplitButton2.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			// 
			// setNickToToolStripMenuItem
			// 
			this.setNickToToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.nAToolStripMenuItem});
			this.setNickToToolStripMenuItem.Name = "setNickToToolStripMenuItem";
			this.setNickToToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
			this.setNickToToolStripMenuItem.Text = "Set Nick to ...";
			// 
			// nAToolStripMenuItem
			// 
			this.nAToolStripMenuItem.Name = "nAToolStripMenuItem";
			this.nAToolStripMenuItem.Size = new System.Drawing.Size(96, 22);
			this.nAToolStripMenuItem.Text = "N/A";
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fileToolStripMenuItem,
			this.viewToolStripMenuItem,
			this.ttooToolStripMenuItem,
			this.windowToolStripMenuItem,
			this.helpToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(952, 24);
			this.menuStrip1.TabIndex = 4;
			this.menuStrip1.Text = "menuStrip1";
			this.menuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStrip1_ItemClicked);
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.serverListToolStripMenuItem,
			this.toolStripMenuItem1,
			this.connectToolStripMenuItem,
			this.disconnectToolStripMenuItem,
			this.toolStripMenuItem2,
			this.selectServerToolStripMenuItem,
			this.toolStripMenuItem3,
			this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
			this.fileToolStripMenuItem.Text = "File";
			// 
			// serverListToolStripMenuItem
			// 
			this.serverListToolStripMenuItem.Name = "serverListToolStripMenuItem";
			this.serverListToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.serverListToolStripMenuItem.Text = "Server List";
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(149, 6);
			// 
			// connectToolStripMenuItem
			// 
			this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
			this.connectToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.connectToolStripMenuItem.Text = "Connect";
			this.connectToolStripMenuItem.Click += new System.EventHandler(this.ConnectToolStripMenuItemClick);
			// 
			// disconnectToolStripMenuItem
			// 
			this.disconnectToolStripMenuItem.Enabled = false;
			this.disconnectToolStripMenuItem.Name = "disconnectToolStripMenuItem";
			this.disconnectToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.disconnectToolStripMenuItem.Text = "Disconnect";
			this.disconnectToolStripMenuItem.Click += new System.EventHandler(this.disconnectToolStripMenuItem_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(149, 6);
			// 
			// selectServerToolStripMenuItem
			// 
			this.selectServerToolStripMenuItem.Name = "selectServerToolStripMenuItem";
			this.selectServerToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.selectServerToolStripMenuItem.Text = "Select Server ...";
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(149, 6);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.exitToolStripMenuItem.Text = "Exit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItemClick);
			this.exitToolStripMenuItem.DoubleClick += new System.EventHandler(this.ExitToolStripMenuItemDoubleClick);
			// 
			// viewToolStripMenuItem
			// 
			this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolbarToolStripMenuItem,
			this.switchbarToolStripMenuItem});
			this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
			this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
			this.viewToolStripMenuItem.Text = "View";
			// 
			// toolbarToolStripMenuItem
			// 
			this.toolbarToolStripMenuItem.Checked = true;
			this.toolbarToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolbarToolStripMenuItem.Name = "toolbarToolStripMenuItem";
			this.toolbarToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
			this.toolbarToolStripMenuItem.Text = "Toolbar";
			this.toolbarToolStripMenuItem.Click += new System.EventHandler(this.ToolbarToolStripMenuItemClick);
			// 
			// switchbarToolStripMenuItem
			// 
			this.switchbarToolStripMenuItem.Checked = true;
			this.switchbarToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.switchbarToolStripMenuItem.Name = "switchbarToolStripMenuItem";
			this.switchbarToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
			this.switchbarToolStripMenuItem.Text = "Switchbar";
			this.switchbarToolStripMenuItem.Click += new System.EventHandler(this.SwitchbarToolStripMenuItemClick);
			// 
			// ttooToolStripMenuItem
			// 
			this.ttooToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.optionsToolStripMenuItem});
			this.ttooToolStripMenuItem.Name = "ttooToolStripMenuItem";
			this.ttooToolStripMenuItem.Size = new System.Drawing.Size(47, 20);
			this.ttooToolStripMenuItem.Text = "Tools";
			// 
			// optionsToolStripMenuItem
			// 
			this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
			this.optionsToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
			this.optionsToolStripMenuItem.Text = "Options";
			this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
			// 
			// windowToolStripMenuItem
			// 
			this.windowToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tileToolStripMenuItem,
			this.ascaToolStripMenuItem});
			this.windowToolStripMenuItem.Name = "windowToolStripMenuItem";
			this.windowToolStripMenuItem.Size = new System.Drawing.Size(63, 20);
			this.windowToolStripMenuItem.Text = "Window";
			// 
			// tileToolStripMenuItem
			// 
			this.tileToolStripMenuItem.Name = "tileToolStripMenuItem";
			this.tileToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
			this.tileToolStripMenuItem.Text = "Tile";
			this.tileToolStripMenuItem.Click += new System.EventHandler(this.tileToolStripMenuItem_Click);
			// 
			// ascaToolStripMenuItem
			// 
			this.ascaToolStripMenuItem.Name = "ascaToolStripMenuItem";
			this.ascaToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
			this.ascaToolStripMenuItem.Text = "Cascade";
			this.ascaToolStripMenuItem.Click += new System.EventHandler(this.ascaToolStripMenuItem_Click);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.aboutSoldaNexToolStripMenuItem});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
			this.helpToolStripMenuItem.Text = "Help";
			// 
			// aboutSoldaNexToolStripMenuItem
			// 
			this.aboutSoldaNexToolStripMenuItem.Name = "aboutSoldaNexToolStripMenuItem";
			this.aboutSoldaNexToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
			this.aboutSoldaNexToolStripMenuItem.Text = "About SoldaNex!";
			this.aboutSoldaNexToolStripMenuItem.Click += new System.EventHandler(this.aboutSoldaNexToolStripMenuItem_Click);
			// 
			// mesimages
			// 
			this.mesimages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mesimages.ImageStream")));
			this.mesimages.TransparentColor = System.Drawing.Color.Transparent;
			this.mesimages.Images.SetKeyName(0, "Msn_Buddy-Offline.png");
			this.mesimages.Images.SetKeyName(1, "Msn_Buddy.png");
			this.mesimages.Images.SetKeyName(2, "Msn_Buddy-Busy.png");
			this.mesimages.Images.SetKeyName(3, "server.png");
			this.mesimages.Images.SetKeyName(4, "ChannelIcon.ico");
			this.mesimages.Images.SetKeyName(5, "Chat bleu.png");
			this.mesimages.Images.SetKeyName(6, "chatICO.ico");
			this.mesimages.Images.SetKeyName(7, "ChnICO.ico");
			this.mesimages.Images.SetKeyName(8, "listicon.png");
			// 
			// eventLog1
			// 
			this.eventLog1.Log = "Application";
			this.eventLog1.MachineName = "workstation.example";
			this.eventLog1.SynchronizingObject = this;
			// 
			// errorProvider1
			// 
			this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
			this.errorProvider1.ContainerControl = this;
			// 
			// dccToolTip
			// 
			this.dccToolTip.IsBalloon = true;
			this.dccToolTip.ToolTipTitle = "Incoming transfert";
			this.dccToolTip.Popup += new System.Windows.Forms.PopupEventHandler(this.dccToolTip_Popup);
			// 
			// tsConnectDisconnectButton
			// 
			this.tsConnectDisconnectButton.AutoSize = false;
			this.tsConnectDisconnectButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsConnectDisconnectButton.Image = global::SoldaNex.Properties.Resources.lightning;
			this.tsConnectDisconnectButton.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.tsConnectDisconnectButton.Name = "tsConnectDisconnectButton";
			this.tsConnectDisconnectButton.Size = new System.Drawing.Size(32, 32);
			this.tsConnectDisconnectButton.Text = "toolStripButton2";
			this.tsConnectDisconnectButton.ToolTipText = "Fast Connect";
			this.tsConnectDisconnectButton.Click += new System.EventHandler(this.ConnectToolStripMenuItemClick);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.AutoSize = false;
			this.toolStripSeparator2.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 43);
			// 
			// toolStripButton3
			// 
			this.toolStripButton3.AutoSize = false;
			this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton3.Image = global::SoldaNex.Properties.Resources.cog;
			this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripButton3.Name = "toolStripButton3";
			this.toolStripButton3.Size = new System.Drawing.Size(32, 32);
			this.toolStripButton3.Text = "Options";
			this.toolStripButton3.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.AutoSize = false;
			this.toolStripSeparator3.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 43);
			// 
			// toolStripButton4
			// 
			this.toolStripButton4.AutoSize = false;
			this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton4.Image = global::SoldaNex.Properties.Resources.folder_brick;
			this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripButton4.Name = "toolStripButton4";
			this.toolStripButton4.Size = new System.Drawing.Size(32, 32);
			this.toolStripButton4.Text = "Received files";
			this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click_1);
			// 
			// toolStrip1
			// 
			this.toolStrip1.AutoSize = false;
			this.toolStrip1.BackColor = System.Drawing.SystemColors.Control;
			this.toolStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsConnectDisconnectButton,
			this.toolStripSeparator2,
			this.toolStripButton3,
			this.toolStripButton4,
			this.toolStripSeparator3,
			this.AliasesToolStripButton,
			this.tsButtonChannels,
			this.toolStripButton5,
			this.toolStripSeparator1,
			this.toolStripButton6});
			this.toolStrip1.Location = new System.Drawing.Point(0, 24);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(952, 38);
			this.toolStrip1.TabIndex = 6;
			this.toolStrip1.Text = "toolStrip1";
			this.toolStrip1.Click += new System.EventHandler(this.toolStrip1_Click);
			// 
			// AliasesToolStripButton
			// 
			this.AliasesToolStripButton.AutoSize = false;
			this.AliasesToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.AliasesToolStripButton.Image = global::SoldaNex.Properties.Resources.script_code;
			this.AliasesToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.AliasesToolStripButton.Name = "AliasesToolStripButton";
			this.AliasesToolStripButton.Size = new System.Drawing.Size(32, 32);
			this.AliasesToolStripButton.Text = "Aliases";
			this.AliasesToolStripButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.AliasesToolStripButton.Click += new System.EventHandler(this.AliasesToolStripButton_Click);
			// 
			// tsButtonChannels
			// 
			this.tsButtonChannels.AutoSize = false;
			this.tsButtonChannels.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsButtonChannels.Image = global::SoldaNex.Properties.Resources.report;
			this.tsButtonChannels.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsButtonChannels.Name = "tsButtonChannels";
			this.tsButtonChannels.Size = new System.Drawing.Size(32, 32);
			this.tsButtonChannels.Text = "Channels";
			this.tsButtonChannels.Click += new System.EventHandler(this.tsButtonChannels_Click);
			// 
			// toolStripButton5
			// 
			this.toolStripButton5.AutoSize = false;
			this.toolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton5.Image = global::SoldaNex.Properties.Resources.heart;
			this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripButton5.Name = "toolStripButton5";
			this.toolStripButton5.Size = new System.Drawing.Size(32, 32);
			this.toolStripButton5.Text = "toolStripButton5";
			this.toolStripButton5.ToolTipText = "Favorites";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.AutoSize = false;
			this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 43);
			// 
			// toolStripButton6
			// 
			this.toolStripButton6.AutoSize = false;
			this.toolStripButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton6.Image = global::SoldaNex.Properties.Resources.information;
			this.toolStripButton6.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripButton6.Name = "toolStripButton6";
			this.toolStripButton6.Size = new System.Drawing.Size(32, 32);
			this.toolStripButton6.Text = "toolStripButton6";
			this.toolStripButton6.ToolTipText = "About";
			this.toolStripButton6.Click += new System.EventHandler(this.aboutSoldaNexToolStripMenuItem_Click);
			// 
			// notifyIcon1
			// 
			this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
			this.notifyIcon1.Text = "notifyIcon1";
			this.notifyIcon1.Visible = true;
			this.notifyIcon1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseClick);
			// 
			// toolStripButton1
			// 
			this.toolStripButton1.AutoSize = false;
			this.toolStripButton1.Checked = true;
			this.toolStripButton1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripButton1.Image = global::SoldaNex.Properties.Resources.application_view_detail;
			this.toolStripButton1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Size = new System.Drawing.Size(140, 24);
			this.toolStripButton1.Text = "Status";
			this.toolStripButton1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolStripButton1.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
			this.toolStripButton1.Click += new System.EventHandler(this.ToolStripButton1Click);
			// 
			// toolStripDropDownButton1
			// 
			this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fav1ToolStripMenuItem,
			this.fav2ToolStripMenuItem,
			this.toolStripMenuItem5,
			this.otherChannelToolStripMenuItem});
			this.toolStripDropDownButton1.Enabled = false;
			this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
			this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
			this.toolStripDropDownButton1.Size = new System.Drawing.Size(138, 20);
			this.toolStripDropDownButton1.Text = "Join ...";
			// 
			// fav1ToolStripMenuItem
			// 
			this.fav1ToolStripMenuItem.Name = "fav1ToolStripMenuItem";
			this.fav1ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
			this.fav1ToolStripMenuItem.Text = "#fav1";
			// 
			// fav2ToolStripMenuItem
			// 
			this.fav2ToolStripMenuItem.Name = "fav2ToolStripMenuItem";
			this.fav2ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
			this.fav2ToolStripMenuItem.Text = "#fav2";
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new System.Drawing.Size(157, 6);
			// 
			// otherChannelToolStripMenuItem
			// 
			this.otherChannelToolStripMenuItem.Name = "otherChannelToolStripMenuItem";
			this.otherChannelToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
			this.otherChannelToolStripMenuItem.Text = "Other Channel...";
			this.otherChannelToolStripMenuItem.Click += new System.EventHandler(this.OtherChannelToolStripMenuItemClick);
			// 
			// sideBarStrip
			// 
			this.sideBarStrip.AllowItemReorder = true;
			this.sideBarStrip.AutoSize = false;
			this.sideBarStrip.ContextMenuStrip = this.sideBarMenuStrip;
			this.sideBarStrip.Dock = System.Windows.Forms.DockStyle.Left;
			this.sideBarStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripButton1,
			this.toolStripDropDownButton1});
			this.sideBarStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
			this.sideBarStrip.Location = new System.Drawing.Point(0, 62);
			this.sideBarStrip.MaximumSize = new System.Drawing.Size(150, 0);
			this.sideBarStrip.Name = "sideBarStrip";
			this.sideBarStrip.Padding = new System.Windows.Forms.Padding(5, 0, 1, 0);
			this.sideBarStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.sideBarStrip.Size = new System.Drawing.Size(145, 587);
			this.sideBarStrip.Stretch = true;
			this.sideBarStrip.TabIndex = 7;
			this.sideBarStrip.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStrip2_MouseDown);
			// 
			// sideBarMenuStrip
			// 
			this.sideBarMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.sideBarPositionToolStripMenuItem,
			this.toolStripMenuItem6,
			this.hideSideToolStripMenuItem});
			this.sideBarMenuStrip.Name = "sideBarMenuStrip";
			this.sideBarMenuStrip.Size = new System.Drawing.Size(163, 54);
			// 
			// sideBarPositionToolStripMenuItem
			// 
			this.sideBarPositionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.topToolStripMenuItem,
			this.bottomToolStripMenuItem,
			this.leftToolStripMenuItem,
			this.rightToolStripMenuItem});
			this.sideBarPositionToolStripMenuItem.Name = "sideBarPositionToolStripMenuItem";
			this.sideBarPositionToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
			this.sideBarPositionToolStripMenuItem.Text = "Side Bar Position";
			// 
			// topToolStripMenuItem
			// 
			this.topToolStripMenuItem.Name = "topToolStripMenuItem";
			this.topToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
			this.topToolStripMenuItem.Text = "Top";
			this.topToolStripMenuItem.Click += new System.EventHandler(this.topToolStripMenuItem_Click);
			// 
			// bottomToolStripMenuItem
			// 
			this.bottomToolStripMenuItem.Name = "bottomToolStripMenuItem";
			this.bottomToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
			this.bottomToolStripMenuItem.Text = "Bottom";
			// 
			// leftToolStripMenuItem
			// 
			this.leftToolStripMenuItem.Name = "leftToolStripMenuItem";
			this.leftToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
			this.leftToolStripMenuItem.Text = "Left";
			// 
			// rightToolStripMenuItem
			// 
			this.rightToolStripMenuItem.Name = "rightToolStripMenuItem";
			this.rightToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
			this.rightToolStripMenuItem.Text = "Right";
			// 
			// toolStripMenuItem6
			// 
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			this.toolStripMenuItem6.Size = new System.Drawing.Size(159, 6);
			// 
			// hideSideToolStripMenuItem
			// 
			this.hideSideToolStripMenuItem.Name = "hideSideToolStripMenuItem";
			this.hideSideToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
			this.hideSideToolStripMenuItem.Text = "Hide Side  Bar";
			// 
			// mainContextStrip
			// 
			this.mainContextStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.setBackgroundImageToolStripMenuItem});
			this.mainContextStrip.Name = "mainContextStrip";
			this.mainContextStrip.Size = new System.Drawing.Size(206, 26);
			// 
			// setBackgroundImageToolStripMenuItem
			// 
			this.setBackgroundImageToolStripMenuItem.Name = "setBackgroundImageToolStripMenuItem";
			this.setBackgroundImageToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
			this.setBackgroundImageToolStripMenuItem.Text = "Set Background image ...";
			// 
			// MainForm
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(952, 671);
			this.ContextMenuStrip = this.mainContextStrip;
			this.Controls.Add(this.sideBarStrip);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.menuStrip1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SoldaNex!";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Load += new System.EventHandler(this.MainFormLoad);
			this.MdiChildActivate += new System.EventHandler(this.MainForm_MdiChildActivate);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.eventLog1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.sideBarStrip.ResumeLayout(false);
			this.sideBarStrip.PerformLayout();
			this.sideBarMenuStrip.ResumeLayout(false);
			this.mainContextStrip.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
