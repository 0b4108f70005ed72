/*
 * Runs the MDI main window of an IRC client. Createsocket builds the connection client, and each
 * received chunk goes to a fresh IRCParser whose events update the status, channel, private and
 * channel-list child windows. Text typed in a child window enters through treatline, and commands
 * go through DoCmd, where aliases loaded from an XML list in AppData are checked first. ChildArray
 * binds every child window to its switchbar button, a type string and its arguments, and every
 * lookup queries it. Socket, parser, pool and DCC threads compare their thread id with
 * MainThreadId and marshal to the UI thread with Invoke or BeginInvoke.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using ircsockets;
using ircsockets.DCC;
using SoldaNex.Controls;
using SoldaNex.Forms;
using SoldaNex.Library;
using SoldaNex.Library.IrcParser;
using SoldaNex.Library.mircLib;
using Timer = System.Threading.Timer;

#endregion

namespace SoldaNex
{
    public class MainForm : Form
    {
        /// <summary>
        /// Signature for posting MakeBehaviourConnected_sync to the UI thread with BeginInvoke.
        /// </summary>
        public delegate void SyncBehaviour(bool _state);

        public delegate void SyncCloseChild(int destination);

        /// <summary>
        /// Signature used by monparser_OnJoin to post createChannel to the UI thread when our own
        /// JOIN arrives on another thread.
        /// </summary>
        public delegate void SyncCreateChan(string _chn);

        /// <summary>
        /// Signature used by CreatePvChan to post CreatePvChan_sync to the UI thread while the
        /// caller blocks on allDone.
        /// </summary>
        public delegate void SyncCreatePvChan(string nom);

        public delegate void SyncDelegate(string _todisp);

        /// <summary>
        /// Signature used by fullist to post fullist_sync to the channel window's thread with the
        /// channel name and the raw name list.
        /// </summary>
        public delegate void SyncListDelegate(string destination, string msg);

        /// <summary>
        /// Signature used by PutOnChan to post PutOnChan_sync to the channel window's thread.
        /// </summary>
        public delegate void SyncPutOnChan(ChanForm _win, string _from, string _toput);

        public delegate void SyncRichDelegate(int destination, string from, string msg, Type montype);

        /// <summary>
        /// Signature used by chgstatustext to post chgstatustext_sync through the status window.
        /// </summary>
        public delegate void SyncStatusText(string msg);

        /// <summary>
        /// Returned by getversion, which puts it in the CTCP VERSION reply, and passed to AboutForm
        /// for display.
        /// </summary>
        public const string VERSION = "0.5 Beta";

        /// <summary>
        /// Delegate type of the OnWroteMD5 event and of the ag field that getmd5 invokes once a
        /// digest is ready.
        /// </summary>
        public delegate void ThreadWroteMD5Handler(object sender, EventArgs e);

        /// <summary>
        /// Windows API entry point called by KillChannelList after the channel list window is
        /// disposed. Passing -1 for both sizes trims the working set.
        /// </summary>
        [DllImport("Kernel32.dll")]
        public static extern bool SetProcessWorkingSetSize(IntPtr pHandle, IntPtr minimumWorkingSetSize,
                                                           IntPtr maximumWorkingSetSize);

        #region Funck: Dispose

        /// <summary>
        /// Container owned by the form. The ImageList, ErrorProvider, ToolTip and NotifyIcon are
        /// built with it in InitializeComponent, so disposing it releases all four with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Releases the components registered in the container. The child controls
                // themselves are disposed by the base Form.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Icons referenced by index elsewhere: 0 and 1 for the offline and connected states of the
        /// connection button, 4 for channel buttons and 8 for the channel list button.
        /// </summary>
        private System.Windows.Forms.ImageList mesimages;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        private System.Windows.Forms.ToolStripMenuItem switchbarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolbarToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        /// <summary>
        /// DCC progress bar with Maximum 1000. It stays hidden until a transfer is accepted and is
        /// hidden again when the transfer finishes or the user double-clicks it.
        /// </summary>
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
        /// <summary>
        /// Status strip whose Items[1] is the connection split button that
        /// MakeBehaviourConnected_sync relabels and re-iconizes.
        /// </summary>
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Diagnostics.EventLog eventLog1;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.ToolStripMenuItem tileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ascaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutSoldaNexToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel4;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton2;
        private System.Windows.Forms.ToolStripMenuItem setNickToToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nAToolStripMenuItem;
        private System.Windows.Forms.ToolTip dccToolTip;
        /// <summary>
        /// Top toolbar that View &gt; Toolbar shows and hides.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        /// <summary>
        /// Switchbar down the left side. Items[0] is the Status button and Items[1] is the "Join
        /// ..." drop-down, the button the constructor stores as Emptyone.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem fav1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fav2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem otherChannelToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton AliasesToolStripButton;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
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
            this.toolStripStatusLabel4 = new System.Windows.Forms.ToolStripStatusLabel();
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
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.AliasesToolStripButton = new System.Windows.Forms.ToolStripButton();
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
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.statusStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.eventLog1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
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
            this.toolStripStatusLabel4,
            this.toolStripSplitButton2});
            this.statusStrip1.Location = new System.Drawing.Point(0, 647);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(910, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(100, 17);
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
            this.toolStripSplitButton1.Text = "Not Connected!";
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
            // toolStripStatusLabel4
            // 
            this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
            this.toolStripStatusLabel4.Size = new System.Drawing.Size(32, 17);
            this.toolStripStatusLabel4.Text = "0 Ms";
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
            this.menuStrip1.Size = new System.Drawing.Size(910, 24);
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
            this.exitToolStripMenuItem.DoubleClick += new System.EventHandler(this.ExitToolStripMenuItemDoubleClick);
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItemClick);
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
            this.ttooToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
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
            this.aboutSoldaNexToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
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
            this.eventLog1.MachineName = "buildhost.example";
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
            // toolStripButton2
            // 
            this.toolStripButton2.AutoSize = false;
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = global::SoldaNex.Properties.Resources.connecticon;
            this.toolStripButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(32, 32);
            this.toolStripButton2.Text = "toolStripButton2";
            this.toolStripButton2.ToolTipText = "Fast Connect";
            this.toolStripButton2.Click += new System.EventHandler(this.ConnectToolStripMenuItemClick);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 38);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.AutoSize = false;
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = global::SoldaNex.Properties.Resources.opticon;
            this.toolStripButton3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(32, 32);
            this.toolStripButton3.Text = "Options";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 38);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.AutoSize = false;
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton4.Image = global::SoldaNex.Properties.Resources.foldericon;
            this.toolStripButton4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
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
            this.toolStripButton2,
            this.toolStripSeparator2,
            this.toolStripButton3,
            this.toolStripButton4,
            this.toolStripSeparator3,
            this.AliasesToolStripButton,
            this.toolStripButton5,
            this.toolStripSeparator1,
            this.toolStripButton6});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(910, 38);
            this.toolStrip1.TabIndex = 6;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.Click += new System.EventHandler(this.toolStrip1_Click);
            // 
            // AliasesToolStripButton
            // 
            this.AliasesToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AliasesToolStripButton.Image = global::SoldaNex.Properties.Resources.aliasicon;
            this.AliasesToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.AliasesToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AliasesToolStripButton.Name = "AliasesToolStripButton";
            this.AliasesToolStripButton.Size = new System.Drawing.Size(28, 35);
            this.AliasesToolStripButton.Text = "Aliases";
            this.AliasesToolStripButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.AliasesToolStripButton.Click += new System.EventHandler(this.AliasesToolStripButton_Click);
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton5.Image = global::SoldaNex.Properties.Resources.coeuricon;
            this.toolStripButton5.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(28, 35);
            this.toolStripButton5.Text = "toolStripButton5";
            this.toolStripButton5.ToolTipText = "Favorites";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 38);
            // 
            // toolStripButton6
            // 
            this.toolStripButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton6.Image = global::SoldaNex.Properties.Resources.interoicon;
            this.toolStripButton6.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton6.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Size = new System.Drawing.Size(28, 35);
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
            this.toolStripButton1.Checked = true;
            this.toolStripButton1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(97, 28);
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
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(97, 20);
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
            // toolStrip2
            // 
            this.toolStrip2.AutoSize = false;
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.Left;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripDropDownButton1});
            this.toolStrip2.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.toolStrip2.Location = new System.Drawing.Point(0, 62);
            this.toolStrip2.MaximumSize = new System.Drawing.Size(150, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Padding = new System.Windows.Forms.Padding(5, 0, 1, 0);
            this.toolStrip2.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip2.Size = new System.Drawing.Size(104, 585);
            this.toolStrip2.Stretch = true;
            this.toolStrip2.TabIndex = 7;
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(910, 669);
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.Text = "SoldaNex!";
            this.Load += new System.EventHandler(this.MainFormLoad);
            this.MdiChildActivate += new System.EventHandler(this.MainForm_MdiChildActivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.eventLog1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Unused
        private void Button2Click(object sender, EventArgs e)
        {
        }

        private void ExitToolStripMenuItemDoubleClick(object sender, EventArgs e)
        {
        }

        private void ExitToolStripMenuItemClick(object sender, EventArgs e)
        {
        }
        #endregion

        #region
        /// <summary>
        /// Windows Forms needs a single-threaded apartment for dialogs and clipboard use.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            // Visual styles must be enabled before the first window is created, or the controls
            // are drawn with the classic look.
            Application.EnableVisualStyles();
            // Has to run before any window exists; once a window has been created, the call throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            // Blocks, pumping messages on this STA thread, until MainForm closes. The constructor
            // therefore runs on this thread, and its id becomes MainThreadId.
            Application.Run(new MainForm());
        }
        #endregion

        #region Membres

        /// <summary>
        /// Backing store for AliasFileCollection. Assign through the property rather than this
        /// field, so the alias factory gets rebuilt.
        /// </summary>
        private List<AliasFileDesc> aliasfilecollectionField;
        /// <summary>
        /// Set to -1 by the constructor. The loops in this class that use i declare their own
        /// local, which hides this field.
        /// </summary>
        public int i;
        public bool writable;
        /// <summary>
        /// True while a channel list window exists. CreateListChannelForm sets it and
        /// KillChannelList clears it, which keeps LIST replies going to a single window.
        /// </summary>
        public bool ChannelListDisp;
        public byte[] mybuff;
        /// <summary>
        /// Stream that finlecture ends and closes. It is read only by finlecture in the code here.
        /// </summary>
        public FileStream fstream;

        public bool autorejoin;
        /// <summary>
        /// Lowercase hex digest written by getmd5 and printed by Action_onWroteMD5. It is null
        /// until a hash completes and is reset to null on the worker-thread path of AddStatusText.
        /// </summary>
        public string currMD5;
        /// <summary>
        /// Path of the file that getmd5 hashes. Button3Click sets it from the open-file dialog
        /// before starting the hashing thread.
        /// </summary>
        public string currfile;
        /// <summary>
        /// Invocation list behind OnWroteMD5. Createsocket and the event accessors both add to it,
        /// and getmd5 invokes it directly after storing currMD5.
        /// </summary>
        private MainForm.ThreadWroteMD5Handler ag;
        /// <summary>
        /// Compared with Thread.CurrentThread.ManagedThreadId. A mismatch means the caller is a
        /// socket, parser, pool or DCC thread, and it must marshal before touching controls.
        /// </summary>
        private int MainThreadId;
        /// <summary>
        /// Current connection client. It is null while offline, replaced on every Createsocket and
        /// cleared by MyIrcClient_OnDisconnected. Several handlers test it against null before
        /// sending.
        /// </summary>
        private IrcClient MyIrcClient;
        /// <summary>
        /// Server host. It starts from the PREVSERV setting, changes when a server menu item or
        /// /SERVER is used, and appears in the status title and in the connecting message.
        /// </summary>
        private string hostname;
        /// <summary>
        /// Server port. It stays 0 until a server menu item or /SERVER sets it, and the Connect
        /// menu item and toolbar button use whatever it holds.
        /// </summary>
        private int port;
        /// <summary>
        /// The single channel list window. CreateListChannelForm assigns it and KillChannelList
        /// disposes it and sets it back to null.
        /// </summary>
        private GriddedChannelList ChanList;
        /// <summary>
        /// Registry of child windows. In this class the Type strings are "Status", "Channel",
        /// "Private" and "CList", and Arguments holds ChannelChildArguments or
        /// PrivateChildArguments for the two kinds looked up by name.
        /// </summary>
        private List<ChildDescriptor> ChildArray;
        /// <summary>
        /// Incremented by each createChannel call. No code here decrements it.
        /// </summary>
        private int nbenfants;
        /// <summary>
        /// Roaming AppData folder. aliaslist.xml and the Received folder are built from it with a
        /// backslash separator.
        /// </summary>
        private string DataFolder;
        private ArrayList TabLogs;
        private string[] TabAction;
        /// <summary>
        /// Handshake event for CreatePvChan. A new one is created per call, and CreatePvChan_sync
        /// sets it once the private window is registered.
        /// </summary>
        private ManualResetEvent allDone;
        /// <summary>
        /// Kept as the last switchbar entry. Every new child button is added after removing it, and
        /// it is then appended again.
        /// </summary>
        private ToolStripItem Emptyone;
        /// <summary>
        /// One renderer instance shared by the toolbar and the switchbar, so both strips draw with
        /// RoundedEdges turned off.
        /// </summary>
        private SideBarRenderer sbr;
        /// <summary>
        /// Our nick, loaded from the NICK setting and updated by monparser_OnNick. JOIN, KICK,
        /// MODE, private-message and user-removal code compare against it to recognize ourselves.
        /// </summary>
        public string nickname;
        /// <summary>
        /// Alternate nick loaded from the ALT setting.
        /// </summary>
        public string altnick;
        /// <summary>
        /// IRC lines end with CR LF.
        /// </summary>
        private static string crlf = "\r\n";
        /// <summary>
        /// Alias table consulted first by DoCmd. The constructor creates an empty one, and every
        /// assignment to AliasFileCollection replaces it.
        /// </summary>
        private AliasesFactory MyAliaseFactory;
        #endregion

        #region Properties

        /// <summary>
        /// This property sets the Aliases files to be parsed
        /// </summary>
        private List<AliasFileDesc> AliasFileCollection
        {
            // Returns the full stored list, inactive files included, so the editor and the XML
            // writer see every entry.
            get { return aliasfilecollectionField; }
            // Stores the full list but parses only the Active files. Their entries are added to
            // a new factory, so a deactivated file's aliases go.
            set
            {
                // First we store the value we are given
                aliasfilecollectionField = value;
                MyAliaseFactory = new AliasesFactory();
                // Then we filter the AliasFileDesc List to include only the active ones.
                List<AliasFileDesc> ActiveAliasFiles = value.Where(lst => lst.Active).ToList();
                // And, for the active ones, we add them into AliasesFactory
                AliasParser AParser;
                // Active files are merged in list order, each through its own AliasParser, and
                // each pair is handed to the one factory built above.
                foreach (AliasFileDesc MyActiveAliasFile in ActiveAliasFiles)
                {
                    // First we parse the file and fill the associated dictionnary.
                    AParser = new AliasParser(MyActiveAliasFile.FilePath);
                    // Then we add all the entries of the dictionnary to the 
                    // AliasesFactory's own Dictionnary, while erasing any dupes.

                    foreach (
                        KeyValuePair<string, AliasDesc> item in
                            AParser.Dictionnary.ToList())
                    {
                        MyAliaseFactory.AddToDictionnary(item.Key, item.Value);
                    }
                }
            }
        }

        /// <summary>
        /// This retrieves the Status Window object
        /// </summary>
        private MonStatus MyStatus
        {
            // Returns null until createStatus runs in MainFormLoad, and DispInStatus does nothing
            // in that case.
            get
            {
                IEnumerable<ChildDescriptor> lst =
                    from c in ChildArray
                    where c.Type == "Status"
                    select c;
                // Only the first Status entry is used. createStatus adds exactly one, when the
                // form loads.
                if (lst.Count() > 0)
                {
                    ChildDescriptor myStatus = lst.First();
                    // The Window of a Status descriptor is the MonStatus built in createStatus, so
                    // the cast holds.
                    return (MonStatus) myStatus.Window;
                }
                return null;
            }
        }
        #endregion

        #region Constructeur

        /// <summary>
        /// The UI thread id must be captured first, because every *_sync dispatch compares against
        /// it. Emptyone is the "Join ..." button, which new window buttons are kept in front of.
        /// </summary>
        public MainForm()
        {
            MainThreadId = Thread.CurrentThread.ManagedThreadId;
            // Controls do not exist until this runs, so everything below that touches toolStrip1
            // or toolStrip2 has to come after it.
            InitializeComponent();

            sbr = new SideBarRenderer();
            toolStrip2.Renderer = sbr;
            // The same renderer for both strips gives the toolbar and the switchbar one look.
            toolStrip1.Renderer = sbr;
            var mbr = new MenuRenderer();
            i = -1;
            writable = true;
            currMD5 = null;
            currfile = null;
            ChildArray = new List<ChildDescriptor>();
            nbenfants = 0;
            TabAction = new string[16];
            autorejoin = true;
            // InitializeComponent fills toolStrip2 with the Status button first and the "Join ..."
            // drop-down second, so index 1 is the drop-down.
            Emptyone = toolStrip2.Items[1];
            // Nick, alternate nick and previous server come from the current options. The port is
            // not read here and keeps its default of 0.
            var mycomp = new OptionsFactory();
            nickname = mycomp.CurrentConfig.NICK;
            altnick = mycomp.CurrentConfig.ALT;
            hostname = mycomp.CurrentConfig.PREVSERV;
            TabLogs = new ArrayList();
            // An empty factory exists from the start, so DoCmd can query it even if the load below
            // ends with an empty list.
            MyAliaseFactory = new AliasesFactory();
            // DataFolder must be set before GetAliasFileFromXML, because that method builds the
            // aliaslist.xml path from it.
            DataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Loading goes through the AliasFileCollection setter, which parses every active file
            // and replaces MyAliaseFactory.
            GetAliasFileFromXML();
        }
        #endregion

        #region Aliases

        /// <summary>
        /// The list lives in the user's AppData folder. If it is missing, or unreadable, it is
        /// replaced by an empty list and the file is rewritten. XmlSerializer wraps malformed XML,
        /// including a forbidden DTD, in InvalidOperationException.
        /// </summary>
        private void GetAliasFileFromXML()
        {
            // First we try to see if the XML file even exist
            if (File.Exists(DataFolder + "\\aliaslist.xml"))
            {
                // We initialize the Serializer
                var aliasSerializer = new XmlSerializer(typeof (List<AliasFileDesc>));

                // The reader is closed in each branch below. Both catch paths close it before
                // WriteAliasFileToXml reopens the same path for writing.
                var reader = new XmlTextReader(DataFolder + "\\aliaslist.xml");
                // With DTDs prohibited, a document that declares one makes the reader throw, and
                // the serializer surfaces that through the InvalidOperationException branch below.
                reader.DtdProcessing = DtdProcessing.Prohibit;
                try
                {
                    // The setter runs here, so alias parsing happens as soon as the list is read.
                    AliasFileCollection = aliasSerializer.Deserialize(reader) as List<AliasFileDesc>;
                    reader.Close();
                }
                catch (FileNotFoundException)
                {
                    // Covers the file disappearing after the Exists check. The collection falls
                    // back to empty and a fresh file is written.
                    AliasFileCollection = new List<AliasFileDesc>();
                    reader.Close();
                    // Overwriting the unreadable file with an empty list means the next start
                    // finds valid XML.
                    WriteAliasFileToXml();
                }
                catch (InvalidOperationException)
                {
                    AliasFileCollection = new List<AliasFileDesc>();
                    reader.Close();
                    WriteAliasFileToXml();
                }
            }
            else
            {
                // First run, or a deleted file: start empty and create aliaslist.xml so later
                // saves and loads have a file.
                AliasFileCollection = new List<AliasFileDesc>();
                WriteAliasFileToXml();
            }
        }

        /// <summary>
        /// Serializes the list the getter returns, inactive entries included, as UTF-8 XML. The
        /// file is created or overwritten at DataFolder\aliaslist.xml.
        /// </summary>
        private void WriteAliasFileToXml()
        {
            var aliasSerializer = new XmlSerializer(typeof (List<AliasFileDesc>));
            var writer = new XmlTextWriter(DataFolder + "\\aliaslist.xml", Encoding.UTF8);

            aliasSerializer.Serialize(writer, AliasFileCollection);
            // Close flushes the writer and releases the file, so the next GetAliasFileFromXML can
            // open it.
            writer.Close();
        }

        #endregion

        #region menu
        /// <summary>
        /// Disposing an item removes it from DropDownItems, which breaks the foreach with
        /// InvalidOperationException. The method then restarts until the collection is empty.
        /// </summary>
        private void EraseServerList()
        {
            try
            {
                ToolStripMenuItem parent = serverListToolStripMenuItem;
                foreach (ToolStripMenuItem item in parent.DropDownItems)
                {
                    item.Dispose();
                }
            } catch (InvalidOperationException)
            {
                // Each pass disposes exactly one item before the enumerator throws. With 3
                // networks the method runs 4 times, and the fourth pass finds the collection empty
                // and returns.
                EraseServerList();
            }
        }

        /// <summary>
        /// Builds one submenu per network and one clickable item per server under Server List.
        /// </summary>
        private void PopulateServersList(string _xmlFile)
        {
            // Clearing first keeps repeated calls from duplicating networks. MainFormLoad and the
            // options toolbar button both call this method.
            EraseServerList();
            // ServerFactory supplies the networks itself, and its WorkingList is a NetworkList
            // holding one entry per network.
            var mylist = new ServerFactory();
            foreach (NetworkServerList net in mylist.WorkingList.Items)
            {
                var netmenu = new ToolStripMenuItem();
                netmenu.Text = net.NetworkName;
                foreach (ServerItem srv in net.ServerList)
                {
                    // Each server becomes a ToolStripServerLabel built from host, port text and
                    // network name. toadd_Click later reads the host back from addField and the
                    // port from portField.
                    var srvitem = new ToolStripServerLabel(srv.ServerHost, srv.ServerPort.ToString(), net.NetworkName);
                    // Every server item shares one handler, which reads its target from the
                    // clicked label.
                    srvitem.Click += toadd_Click;
                    netmenu.DropDownItems.Add(srvitem);
                }
                serverListToolStripMenuItem.DropDownItems.Add(netmenu);
            }
        }

        /// <summary>
        /// If the port text does not parse, TryParse leaves port at 0 and the connection is still
        /// attempted.
        /// </summary>
        private void toadd_Click(object sender, EventArgs e)
        {
            var tosplit = (ToolStripServerLabel) sender;
            hostname = tosplit.addField;
            int.TryParse(tosplit.portField, out port);
            // Createsocket disconnects any previous client, so picking another server switches
            // connections.
            Createsocket(hostname, port);
            // Connect is called on the new client, whose handlers were all attached in
            // Createsocket.
            MyIrcClient.Connect();
        }
        #endregion

        #region zeclasse
        /// <summary>
        /// Shows a modal prompt and returns what was typed. OtherChannelToolStripMenuItemClick uses
        /// it with "#test" as the default.
        /// </summary>
        public static string InputBox(string prompt, string title, string defaultValue)
        {
            var frmInputBox = new InputBoxForm();
            frmInputBox.FormPrompt = prompt;
            frmInputBox.FormCaption = title;
            frmInputBox.DefaultValue = defaultValue;
            // ShowDialog blocks until the user closes the prompt, so InputResponse is final when
            // read below.
            frmInputBox.ShowDialog();

            // Get return value
            string returnValue = frmInputBox.InputResponse;

            // Cleanup
            frmInputBox.Close();

            return returnValue;
        }
        /// <summary>
        /// Each call builds a new client, so every event handler is attached to that new instance.
        /// The previous client is disconnected first.
        /// </summary>
        private void Createsocket(string _hn, int _po)
        {
            if (MyIrcClient != null)
            {
                Disconnect();
            }
            MyIrcClient = new IrcClient(_hn, _po);
            // Every handler goes on the new instance, and no handler is removed from the old one.
            MyIrcClient.OnUnableConnect += MyIrcClient_OnUnableConnect;
            MyIrcClient.OnConnected += MyIrcClient_onConnected;
            // Both OnConnecting handlers are attached. MyIrcClient_onConnecting is empty, and
            // MyIrcClient_OnConnecting prints the attempt.
            MyIrcClient.OnConnecting += MyIrcClient_onConnecting;
            MyIrcClient.OnReceived += MyIrcClient_onReceived;
            MyIrcClient.OnSend += MyIrcClient_OnSend;
            MyIrcClient.OnConnecting += MyIrcClient_OnConnecting;
            MyIrcClient.OnDisconnected += MyIrcClient_OnDisconnected;
            // Appends Action_onWroteMD5 to the same ag list that the OnWroteMD5 accessors edit, so
            // getmd5's digest reaches the status window. The list grows by one entry per call.
            ag += Action_onWroteMD5;
        }
        #endregion

        #region socket management

        /// <summary>
        /// Clearing MyIrcClient makes the null checks elsewhere treat us as offline.
        /// </summary>
        private void MyIrcClient_OnDisconnected(object sender, SocketsArgs e)
        {
            MyIrcClient = null;
            // This handler can run off the UI thread, so the switch to the offline look goes
            // through the marshaling wrapper.
            MakeBehaviourConnected(false);
            // The dash-and-CRLF framing matches the other status messages written with
            // DispInStatus.
            DispInStatus("-" + crlf + "*** Disconnected" + crlf);
           
        }

        private void MyIrcClient_OnConnecting(object sender, SocketsArgs e)
        {
            // Uses the hostname field, which every caller of Createsocket sets before connecting.
            DispInStatus("-" + crlf + " *** Attempting to connect to " + hostname + crlf);
        }

        /// <summary>
        /// The server does not echo our own PRIVMSGs, so they are written into the window here. An
        /// outgoing CTCP VERSION is only logged.
        /// </summary>
        private void MyIrcClient_OnSend(object sender, EventSendArgs e)
        {
            switch (e.Command)
            {
                case "PRIVMSG":
                    // An outgoing CTCP VERSION request is matched only when the payload is exactly
                    // the CTCP-wrapped word, with nothing after it.
                    if (e.Message == "\u0001VERSION\u0001")
                    {
                        AddStatusText("*** CTCP VERSION SENT");
                    }
                    else
                    {
                        // A private window for the destination nick takes priority. Otherwise the
                        // line goes to PutOnChan, which drops it if no channel window has that
                        // name.
                        ChildDescriptor pv = GetPrivate(e.Destination);
                        if (pv != null)
                        {
                            ((PrivateForm) pv.Window).addmsg(nickname, e.Message);
                        }
                        else
                        {
                            // Channel echo is posted to the channel window's thread inside
                            // PutOnChan, so this handler does not block.
                            PutOnChan(e.Destination, nickname, e.Message);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        private void MyIrcClient_OnUnableConnect(object sender, SocketsArgs e)
        {
            // The sender is the client that failed, and its ToString text is shown after the
            // prefix.
            AddStatusText("*** Error connecting : "+((IrcClient)sender).ToString());
        }

        /// <summary>
        /// Drops the switchbar entries of all channel windows before asking the client to
        /// disconnect.
        /// </summary>
        private void Disconnect()
        {
            // Channel windows only. Private, list and status entries keep their descriptors and
            // buttons.
            List<ChildDescriptor> allchan = GetAllChannel();
            foreach (ChildDescriptor mychild in allchan)
            {
                // KillChild takes away the switchbar button and the descriptor. The channel form
                // itself stays open, unregistered.
                KillChild(mychild.Window);
            }
            
            if (MyIrcClient != null)
                MyIrcClient.Disconnect();
        }

        
        /// <summary>
        /// Leading spaces are removed first so "/" detection works. The command word is upper-cased
        /// before aliases are looked up. Joined arguments start with a space because each slot
        /// begins as null, so "/topic new topic" gives tampon = [from, " new topic"].
        /// </summary>
        public void treatline(string msg, string from)
        {
            // Trimming happens in a loop, but TrimStart already removes every leading space in the
            // first pass.
            while (msg.StartsWith(" "))
                msg = msg.TrimStart(" ".ToCharArray());

            if (msg.StartsWith("/"))
            {
                // Splits on single spaces, so runs of spaces give empty tokens: "/msg  bob"
                // becomes ["/msg", "", "bob"].
                string[] temp = msg.Split(" ".ToCharArray());
                // Drops the slash, so "/join" becomes "JOIN" after the upper-casing on the next
                // line, and DoCmd and the alias table only ever see upper-case command words.
                temp[0] = temp[0].Substring(1);
                temp[0] = temp[0].ToUpper();
                string[] tampon;
                // Any command with at least one argument takes this path. A bare command falls
                // through to the single-argument case further down.
                if (temp.Length >= 2)
                {
                    switch (temp[0])
                    {
                        // FREEZE is swallowed here and never reaches DoCmd.
                        case "FREEZE":
                            break;
                        case "BACKCOLOR":
                            // Only "black" is recognized apart from "white", and any other word
                            // also gives a white background. The target is the window the line was
                            // typed in.
                            switch (temp[1].ToLower())
                            {
                                case "black":
                                    ((ChanForm) GetChannel(from).Window).ChangeRichBackColor(Color.Black);
                                    break;
                                case "white":
                                    ((ChanForm) GetChannel(from).Window).ChangeRichBackColor(Color.White);
                                    break;
                                default:
                                    ((ChanForm) GetChannel(from).Window).ChangeRichBackColor(Color.White);
                                    break;
                            }
                            break;
                        // RAW passes the whole rest of the line as one string ending in CRLF.
                        case "RAW":
                            // Example: "/raw PRIVMSG #a :hi" gives tampon[0] = " PRIVMSG #a
                            // :hi\r\n". The leading space comes from appending to the null first
                            // value.
                            tampon = new string[1];
                            for (int i = 1; i < temp.Length; i++)
                            {
                                tampon[0] = tampon[0] + " " + temp[i];
                            }
                            tampon[0] = tampon[0] + crlf;
                            DoCmd(temp[0], tampon);
                            break;
                        case "TOPIC":
                        case "ME":
                            // TOPIC and ME take [window name, rest of line], so the target is
                            // always the window the command was typed in.
                            tampon = new string[2];
                            tampon[0] = from;
                            for (int i = 1; i < temp.Length; i++)
                            {
                                tampon[1] = tampon[1] + " " + temp[i];
                            }
                            DoCmd(temp[0], tampon);
                            break;
                        // KICK args are [window, nick, reason]. The reason collects words from
                        // index 2 on and is null when none are given.
                        case "KICK":
                            // Example: "/kick bob spam now" typed in #a gives ["#a", "bob", " spam
                            // now"].
                            tampon = new string[3];
                            tampon[0] = from;
                            tampon[1] = temp[1];
                            for (int i = 2; i < temp.Length; i++)
                            {
                                tampon[2] = tampon[2] + " " + temp[i];
                            }
                            DoCmd(temp[0], tampon);
                            break;
                        default:
                            // Arguments are passed through as separate tokens, so "/join #a key"
                            // gives DoCmd("JOIN", ["#a", "key"]).
                            tampon = new string[temp.Length - 1];
                            for (int i = 1; i < temp.Length; i++)
                            {
                                tampon[i - 1] = temp[i];
                            }
                            DoCmd(temp[0], tampon);
                            break;
                    }
                }
                else if (temp.Length == 1)
                {
                    // A bare command gets the window name as its only argument, so "/part" typed
                    // in #a becomes DoCmd("PART", ["#a"]).
                    tampon = new string[1];
                    tampon[0] = from;
                    DoCmd(temp[0], tampon);
                }
            }
            else
            {
                // "\tStatus" is the status window's name, and plain text typed there is not sent.
                if (from != "\tStatus")
                {
                    // Plain text is sent as a PRIVMSG to the window's name, which is the channel
                    // or the nick of the private window.
                    sendmsg(msg, from);
                }
                else
                {
                    // The status window has no IRC target, so the text is refused with a notice in
                    // the status window itself.
                    DispInStatus("Cannot Send Message In Status");
                }
            }
        }

        /// <summary>
        /// MyIrcClient must be set; there is no null check.
        /// </summary>
        public void sendmsg(string tosend, string destination)
        {
            MyIrcClient.SendIrcCmd("PRIVMSG", destination, tosend);
        }

        public void sendnotice(string tosend, string destination)
        {
            // Used for the CTCP VERSION reply, and sends a NOTICE in the same form as sendmsg's
            // PRIVMSG.
            MyIrcClient.SendIrcCmd("NOTICE", destination, tosend);
        }

        public string getversion()
        {
            // Returns the VERSION constant that the CTCP reply embeds.
            return VERSION;
        }

        /// <summary>
        /// Hashes a fixed 9000-byte buffer. Shorter files leave the rest zero, and bytes past 9000
        /// are ignored. The result is 16 bytes written as 32 lowercase hex digits, after which
        /// OnWroteMD5 is raised. Any read or hash failure prints a status message instead.
        /// </summary>
        public void getmd5()
        {
            try
            {
                string file = currfile;
                MD5 md5 = MD5.Create();
                try
                {
                    // A FileStream opened with only a mode asks for read and write access with
                    // FileShare.Read. A read-only file, or one held open for writing elsewhere,
                    // lands in the catch below.
                    var monstream = new FileStream(file, FileMode.Open);

                    var tomd5 = new byte[9000];
                    // The return value of Read is ignored. New byte arrays start zeroed, so a
                    // 100-byte file is hashed as those 100 bytes followed by 8900 zeros.
                    monstream.Read(tomd5, 0, 9000);

                    monstream.Close();
                    byte[] mdtab = md5.ComputeHash(tomd5);
                    var mysb = new StringBuilder();
                    for (int a = 0; a < mdtab.Length; a++)
                        mysb.Append(mdtab[a].ToString("x2"));
                    // The digest must be stored before the event is raised, because
                    // Action_onWroteMD5 reads currMD5 and not the event arguments.
                    currMD5 = mysb.ToString();
                    var ev = new EventArgs();
                    if (ev != null)
                    {
                        // Raises every handler in ag on this thread. Action_onWroteMD5 then goes
                        // through AddStatusText, which marshals to the status window.
                        ag(this, ev);
                    }
                    tomd5 = null;
                }
                catch
                {
                    // Any failure in opening, reading or hashing, including one thrown by a
                    // handler in ag, ends here with a status message.
                    AddStatusText("erreur dans le hash");
                }
            }
            catch (NullReferenceException)
            {
                currMD5 = null;
            }
        }

        /// <summary>
        /// EndRead is only valid for streams opened for async I/O; the stream is closed either way.
        /// </summary>
        private void finlecture(IAsyncResult Ar)
        {
            if (fstream.IsAsync)
            {
                fstream.EndRead(Ar);
            }
            fstream.Close();
        }

        /// <summary>
        /// Reads the whole source into memory, so sizes over Int32.MaxValue fail in
        /// Convert.ToInt32. Every failure is shown in a message box and returns false. Closing the
        /// GZipStream also closes the destination file.
        /// </summary>
        public bool compresserFichier(string cheminSource, string cheminDestination)
        {
            try
            {
                var sourceFichier = new FileStream(cheminSource, FileMode.Open);
                var data = new byte[sourceFichier.Length];
                // Reads the source in a single call into a buffer the size of the file, so the
                // whole file sits in memory before compression starts.
                sourceFichier.Read(data, 0, Convert.ToInt32(sourceFichier.Length));
                sourceFichier.Close();
                // Cr?ation d'un fichier dans lequel on enregistrera le fichier compress?
                sourceFichier = new FileStream(cheminDestination, FileMode.Create);
                // Cr?ation de l'objet qui va permettre de compresser les donn?es
                var compresseurFich = new GZipStream(sourceFichier, CompressionMode.Compress, false);
                // Compression du Tableau de byte
                compresseurFich.Write(data, 0, data.Length);
                // Closing writes the gzip trailer and flushes. Until then the destination file is
                // incomplete.
                compresseurFich.Close();
                return true;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
                return false;
            }
        }
        #endregion

        #region events from command panel

        private void Button1Click(object sender, EventArgs e)
        {
            MyIrcClient.Connect();
        }

        /// <summary>
        /// Aliases win over raw commands. RFC2812 aliases are expanded and sent as a raw line.
        /// Client aliases run locally. An alias of any other type is consumed without sending
        /// anything. Non-alias commands go out only when a client exists, with args joined by
        /// spaces.
        /// </summary>
        public void DoCmd(string cmd, string[] args)
        {
            // Filled only on the RFC2812 alias path. Other paths never use it.
            string command = string.Empty;
            AliasDesc toexec;
            toexec = new AliasDesc();

            // On a hit, toexec carries the alias type that decides between sending a raw line and
            // running a client-side command.
            if (MyAliaseFactory.IsAlias(cmd, out toexec))
            {
                if (toexec.Type == AliasType.RFC2812)
                {
                    // AliasToRFC expands the alias using the arguments treatline built.
                    command = MyAliaseFactory.AliasToRFC(cmd, args);
                    if (MyIrcClient != null)
                    {
                        // Without a client the expanded line is discarded, and the return below
                        // still stops the raw fallback.
                        MyIrcClient.SendRawString(command);
                    }
                    return;
                }
                if (toexec.Type == AliasType.Client)
                {
                    // cmd was upper-cased by treatline, so the cases are written in capitals.
                    switch (cmd)
                    {
                        case "CHARSET":
                            // Sets globalcharset on the current client from the first argument.
                            MyIrcClient.globalcharset = args[0];
                            break;

                        // SERVER needs exactly host and port. The current connection is dropped
                        // first, and a non-numeric port only prints a status message.
                        case "SERVER":
                            // Greys out File > Connect, which sits at index 2 of the File menu.
                            disableconnect();
                            if (MyIrcClient != null)
                            {
                                Disconnect();
                            }
                            // Example: "/server irc.example.net 6667" gives args
                            // ["irc.example.net", "6667"] and connects there. Any other argument
                            // count prints the missing-port message.
                            if (args.Length == 2)
                            {
                                try
                                {
                                    hostname = args[0];
                                    // int.Parse throws FormatException for text such as "abc",
                                    // which the catch below turns into a status message.
                                    port = int.Parse(args[1]);
                                    Createsocket(hostname, port);
                                    MyIrcClient.Connect();
                                }
                                catch (FormatException)
                                {
                                    DispInStatus("-" + crlf + "Server command: Bad port" + crlf);
                                }
                            }
                            else
                            {
                                DispInStatus("-" + crlf + "Server command: missing port argument" + crlf);
                            }
                            break;
                    }
                }
                // An alias of any type ends here, so a name listed in the alias table is never
                // also sent as a raw command.
                return;
            }
            if (MyIrcClient != null)
            {
                // The arguments are joined with spaces and the destination is empty, so "/join #a
                // key" reaches the client as JOIN with "#a key" as its text.
                MyIrcClient.SendIrcCmd(cmd, string.Empty, args.Merge(" "));
            }
        }

        private void GetChanList()
        {
            if (MyIrcClient != null)
            {
                // Replies come back as OnListStart, OnList and OnListEnd parser events, which open
                // and fill the channel list window.
                MyIrcClient.SendIrcCmd("LIST", "", "");
            }
        }

        #endregion

        #region evenement du parser

        public void LogIt(string _from, string _dest, string _msg, string _type, string _window)
        {
        }

        /// <summary>
        /// Called off the UI thread, this posts the window creation and blocks until
        /// CreatePvChan_sync sets allDone. The caller can then find the new window immediately.
        /// allDone is replaced on every call.
        /// </summary>
        public void CreatePvChan(string nom)
        {
            // A fresh event per call means a Set left over from an earlier call cannot release
            // this wait early.
            allDone = new ManualResetEvent(false);
            if (Thread.CurrentThread.ManagedThreadId != MainThreadId)
            {
                var syncd_createpvchan = new SyncCreatePvChan(CreatePvChan_sync);
                // The window is created on the UI thread. BeginInvoke only queues the delegate, so
                // the caller must wait on allDone below.
                BeginInvoke(syncd_createpvchan, new[] {nom});
                // Blocks the calling thread until CreatePvChan_sync has registered the window, so
                // PutOnPrivate's retry finds it.
                allDone.WaitOne();
                return;
            }
            // On the UI thread the creation runs inline. Waiting there would block the very thread
            // that has to run the posted delegate.
            CreatePvChan_sync(nom);
        }

        /// <summary>
        /// Emptyone is taken out and put back so the "Join ..." button always stays last in the
        /// switchbar.
        /// </summary>
        private void CreatePvChan_sync(string nom)
        {
                var cretab = new PrivateForm(nom, MdiChildren.Length, new ChannelStyle(), this);
                // This local hides the field of the same name. It holds the nick that
                // GetPrivate(string) compares against.
                var MyIrcClient = new PrivateChildArguments(nom);
                cretab.MdiParent = this;
                cretab.Show();
                toolStrip2.Items.Remove(Emptyone);
                // Button text and descriptor are tied together. The "Private" type is what
                // GetPrivate and KillPrivate filter on.
                var monic = new ChildDescriptor(cretab, toolStrip2.Items.Add(nom), "Private", MyIrcClient);
                // The same handler serves every switchbar button and resolves the window through
                // getfocus.
                monic.Button.Click += GeneralStripButtonClick;
                ChildArray.Add(monic);
                monic.Button.Text = nom;
                toolStrip2.Items.Add(Emptyone);

            // Releases the thread waiting in CreatePvChan. It runs even when creation happened
            // inline, where nobody is waiting.
            allDone.Set();
        }

        /// <summary>
        /// Returns the names of channel windows that list nick. The array is sized to
        /// MdiChildren.Length and filled from the front, so unused slots stay null. Index 0 is
        /// skipped, so at most Length-1 slots are filled and at least one null always ends the
        /// list.
        /// </summary>
        public string[] GetUserChannels(string nick)
        {
            var tabi = new string[MdiChildren.Length];
            int j = 0;
            for (int i = 1; i < MdiChildren.Length; i++)
            {
                // The test uses the exact type ChanForm, so status, private, list and any subclass
                // windows are skipped.
                if (MdiChildren[i].GetType() == typeof (ChanForm))
                {
                    if (((ChanForm) (MdiChildren[i])).IsOn(nick))
                    {
                        // nom is the channel name that GetChannel and actiononchan are later
                        // called with.
                        tabi[j] = ((ChanForm) (MdiChildren[i])).nom;
                        j++;
                    }
                }
            }
            return tabi;
        }

        private void close_child(int toclose)
        {
            ((ChanForm) MdiChildren[toclose]).Close();
        }

        /// <summary>
        /// Events for a channel with no open window are ignored.
        /// </summary>
        public void actiononchan(string type, string from, string dest)
        {
            // GetChannel may pause up to 250 ms before returning null for an unknown channel.
            ChildDescriptor chan = GetChannel(dest);
            if (chan != null)
            {
                ((ChanForm) chan.Window).addevent(type, from, "");
            }
        }

        public void actiononchan(string type, string from, string dest, string msg)
        {
            // Same as the overload above, with the event text passed on to addevent.
            ChildDescriptor chan = GetChannel(dest);
            if (chan != null)
            {
                ((ChanForm) chan.Window).addevent(type, from, msg);
            }
        }

        /// <summary>
        /// The title format is "Status - &lt;host&gt; [&lt;text&gt;]", for example "Status - host
        /// [bob]". It is always set on MdiChildren[0].
        /// </summary>
        public void chgstatustext(string _text)
        {
            // From a worker thread the change is posted through the status window itself and
            // returns at once.
            if (Thread.CurrentThread.ManagedThreadId != MainThreadId)
            {
                var sdStatusText = new SyncStatusText(chgstatustext_sync);
                // BeginInvoke on MdiChildren[0] queues on that window's thread, which is the UI
                // thread that created it.
                MdiChildren[0].BeginInvoke(sdStatusText, _text);
                return;
            }
            chgstatustext_sync(_text);
        }

        private void chgstatustext_sync(string _text)
        {
            // hostname is read when the posted call runs, not when it was queued.
            MdiChildren[0].Text = "Status - " + hostname + " [" + _text + "]";
        }

        /// <summary>
        /// msg[0] must be '+' or '-'. temp1 holds the mode letters after the sign, and only o, v
        /// and h act. Every letter is applied to temp[1], the first parameter, so "+o alice" ops
        /// alice. The last slot of temp1 stays null and matches nothing.
        /// </summary>
        public void chgmode(string from, string dest, string msg)
        {
            while (msg.StartsWith(" "))
                msg = msg.TrimStart(" ".ToCharArray());
            // Only channel targets are handled here. User modes on our own nick change nothing.
            if (dest.StartsWith("#"))
            {
                // The sign is taken from the first character after trimming, so "+ov" gives "+".
                string status = msg[0].ToString();
                string[] temp = msg.Split(" ".ToCharArray());
                // Example: "+ov alice" gives temp[0] = "+ov", temp1 = ["o", "v", null], and both
                // opuser and voiceuser are called with "alice".
                var temp1 = new string[temp[0].Length];
                for (int i = 1; i < temp[0].Length; i++)
                {
                    temp1[i - 1] = temp[0][i].ToString();
                }
                // Looked up once, before the switch, and every letter below acts on this window.
                ChildDescriptor chan = GetChannel(dest);
                switch (status)
                {
                    case "+":
                        for (int i = 0; i < temp1.Length; i++)
                        {
                            if (temp1[i] == "o")
                            {
                                ((ChanForm) chan.Window).opuser(temp[1]);
                            }
                            if (temp1[i] == "v")
                            {
                                ((ChanForm) chan.Window).voiceuser(temp[1]);
                            }
                            if (temp1[i] == "h")
                            {
                                ((ChanForm) chan.Window).halfopuser(temp[1]);
                            }
                        }
                        break;
                    case "-":
                        for (int i = 0; i < temp1.Length; i++)
                        {
                            if (temp1[i] == "o")
                            {
                                ((ChanForm) chan.Window).deopuser(temp[1]);
                            }
                            if (temp1[i] == "v")
                            {
                                ((ChanForm) chan.Window).devoice(temp[1]);
                            }
                            if (temp1[i] == "h")
                            {
                                ((ChanForm) chan.Window).dehalfop(temp[1]);
                            }
                        }
                        break;
                }
            }
        }

        private void MyIrcClient_onConnecting(object sender, SocketsArgs e)
        {
        }

        /// <summary>
        /// Trailing NUL characters are cut so the parser does not see them as text. A new parser
        /// and handler set is built for every received chunk. A NullReferenceException raised while
        /// handling drops the rest of that chunk without notice.
        /// </summary>
        private void MyIrcClient_onReceived(object sender, SocketsArgs e)
        {
            string mytest = e.myreceivedtext;
            try
            {
                while (mytest.EndsWith("\0")) mytest = mytest.TrimEnd("\0".ToCharArray());
                // A parser lives only for this chunk. Handlers are attached to it here, and
                // nothing else holds a reference to it.
                IRCParser ircParser = new IRCParser();
                ircParser.OnDCC += monparser_OnDCC;
                ircParser.OnJoin += monparser_OnJoin;
                ircParser.OnKick += monparser_OnKick;
                ircParser.OnMode += monparser_OnMode;
                ircParser.OnMsg += monparser_OnMsg;
                ircParser.OnNick += monparser_OnNick;
                ircParser.OnNotice += monparser_OnNotice;
                ircParser.OnNumeric += monparser_OnNumeric;
                ircParser.OnPart += monparser_OnPart;
                ircParser.OnQuit += monparser_OnQuit;
                ircParser.OnPing += monparser_OnPing;
                ircParser.OnWelcome += monparser_OnWelcome;
                ircParser.OnMotd += monparser_OnMotd;
                ircParser.OnListStart += monparser_OnListStart;
                ircParser.OnList += monparser_OnList;
                ircParser.OnListEnd += monparser_OnListEnd;
                ircParser.OnNames += monparser_OnNames;
                ircParser.OnBanList += monparser_OnBanList;
                ircParser.OnTopic += monparser_OnTopic;
                // OnNumeric is wired as well, but its handler is empty.
                ircParser.OnUnknownCommand += monparser_OnUnknownCommand;

                // Parse raises the events attached above while it handles mytest.
                ircParser.Parse(mytest);
            }
            catch (NullReferenceException)
            {
            }
            
        }

        private void monparser_OnUnknownCommand(object sender, string command)
        {
            // Unrecognized commands are reported in the status window and not forwarded anywhere
            // else.
            DispInStatus("Warning Unknown Command: " + command);
        }

        private void monparser_OnTopic(object sender, EventTopicArgs e)
        {
            // Looks up the window by the channel name in the event and replaces its topic.
            ChildDescriptor chan = GetChannel(e.ChannelName);
            ((ChanForm) chan.Window).changetopic(e.Topic);
        }

        /// <summary>
        /// The ban list is emptied once when ClearBanListNextTime is set, then each entry is
        /// appended.
        /// </summary>
        private void monparser_OnBanList(object sender, IrcFormatedMessage Message)
        {
            // The channel is looked up through Message.from for this event.
            ChildDescriptor chan = GetChannel(Message.from);
            if (((ChanForm) chan.Window).ClearBanListNextTime)
            {
                ((ChanForm) chan.Window).ClearBanList();
                ((ChanForm) chan.Window).ClearBanListNextTime = false;
            }
            ((ChanForm) chan.Window).AddToBanList(Message.msg);
        }

        private void monparser_OnNames(object sender, IrcFormatedMessage Message)
        {
            // Message.dest names the channel and Message.msg holds the space-separated names that
            // fullist_sync splits into users.
            fullist(Message.dest, Message.msg);
        }

        private void monparser_OnListEnd(object sender, IrcFormatedMessage Message)
        {
            // Marks the list window as no longer receiving rows, which ends the sequence opened by
            // OnListStart.
            ChanList.InUse = false;
        }

        /// <summary>
        /// Each LIST row is added from a thread-pool thread, so rows can arrive in any order.
        /// </summary>
        private void monparser_OnList(object sender, IrcFormatedMessage Message)
        {
            ThreadPool.QueueUserWorkItem(OnListPoolCallBack, Message);
        }

        private void monparser_OnListStart(object sender, IrcFormatedMessage Message)
        {
            // If a list window already exists, CreateListChannelForm does nothing, and the
            // existing ChanList is flagged and refilled.
            CreateListChannelForm();
            ChanList.InUse = true;
        }

        private void monparser_OnMotd(object sender, IrcFormatedMessage Message)
        {
            // Each MOTD line is written to the status window with a CRLF appended.
            AddStatusText(Message.msg + crlf);
        }

        private void monparser_OnWelcome(object sender, IrcFormatedMessage Message)
        {
            // Welcome text goes to the status window the same way as the MOTD lines.
            AddStatusText(Message.msg + crlf);
        }

        /// <summary>
        /// The PONG must echo the PING origin, or the server treats the connection as dead.
        /// </summary>
        private void monparser_OnPing(object sender, EventPingArgs e)
        {
            MyIrcClient.SendIrcCmd("PONG", string.Empty, e.Origin);
            // Every PING also prints a line in the status window.
            AddStatusText("-" + crlf + "*** PING ? PONG!" + crlf);
        }

        private void monparser_OnQuit(object sender, EventQuitArgs e)
        {
            // On l'envoie partout
            string nick = GetNickFromMask(e.Nick);
            string[] channels = GetUserChannels(nick);
            // Stops at the first null, which relies on GetUserChannels always leaving a trailing
            // null slot.
            for (int i = 0; channels[i] != null; i++)
            {
                // The user is removed from each channel first, and then the QUIT line is shown
                // there with the reason.
                deluser(channels[i], nick);
                actiononchan("QUIT", nick, channels[i], e.Reason);
            }
        }

        private void monparser_OnPart(object sender, EventPartArgs e)
        {
            // Removes the user and then shows the PART line. deluser skips our own nick, so our
            // own PART only prints the event.
            string nick = GetNickFromMask(e.Nick);
            deluser(e.Chan, nick);
            actiononchan("PART", nick, e.Chan);
        }

        private void monparser_OnNumeric(object sender, EventNumericArgs e)
        {
        }

        /// <summary>
        /// Slides the popup down in 20 steps of i pixels. The total is 0+1+…+19 = 190 px, from Top
        /// -150 to 40, with a 10 ms pause per step (about 200 ms).
        /// </summary>
        private void ShowDccBox()
        {
            // The pause below blocks whichever thread calls this method for about 200 ms.
            var monform = new DccPopUpForm();
            var mws = new ManualResetEvent(false);
            monform.StartPosition = FormStartPosition.Manual;
            monform.Top = -150;
            monform.Left = 50;
            monform.Show();
            for (int i = 0; i < 20; i++)
            {
                monform.Top += i;
                // The event is never set, so WaitOne with a timeout serves as a 10 ms sleep
                // between steps.
                mws.WaitOne(10, false);
            }
        }

        /// <summary>
        /// Same 190 px slide as ShowDccBox, applied to a form passed in.
        /// </summary>
        private void GoDccBox(object _dccfrm)
        {
            // The argument is typed object so the method can serve as a ParameterizedThreadStart
            // or pool callback.
            var monform = (DccPopUpForm) _dccfrm;
            var mws = new ManualResetEvent(false);
            monform.StartPosition = FormStartPosition.Manual;
            monform.Top = -150;
            monform.Left = 50;
            monform.Show();
            for (int i = 0; i < 20; i++)
            {
                monform.Top += i;
                // Same timed wait as ShowDccBox, one step of the slide each time.
                mws.WaitOne(10, false);
            }
        }

        /// <summary>
        /// Runs on the UI thread because it reads ActiveMdiChild. The notice goes to whichever
        /// status, private or channel window is active, and other window types drop it.
        /// </summary>
        private void monparser_OnNotice(object sender, IrcFormatedMessage Message)
        {
            Invoke((MethodInvoker) (() =>
                                        {
                                            Form actu = ActiveMdiChild;
                                            string nick = GetNickFromMask(Message.from);
                                            if (actu.GetType() == typeof (MonStatus))
                                            {
                                                AddStatusText("[\u00034NOTICE FROM" + nick + "] :" + Message.msg);
                                            }
                                            else if (actu.GetType() == typeof (PrivateForm))
                                            {
                                                ((PrivateForm) actu).addnotice(nick, Message.msg);
                                            }
                                            else if (actu.GetType() == typeof (ChanForm))
                                            {
                                                ((ChanForm) actu).addevent("notice", nick, Message.msg);
                                            }
                                        }));
        }

        /// <summary>
        /// Our stored nickname follows the change, so later self checks (JOIN, private messages)
        /// still recognize us.
        /// </summary>
        private void monparser_OnNick(object sender, EventNickArgs e)
        {
            // OldNick arrives as a mask, so it is reduced before being compared with our nick.
            string oldnick = GetNickFromMask(e.OldNick);
            if (oldnick == nickname)
            {
                // The status title is updated before nickname changes. chgstatustext takes the new
                // nick as its argument, so the order does not affect the title.
                chgstatustext(e.NewNick);
                nickname = e.NewNick;
            }
            // Channels are found by the old nick, since the user lists still hold it at this
            // point.
            string[] channels = GetUserChannels(oldnick);
            // Same null-terminated walk as in monparser_OnQuit.
            for (int i = 0; channels[i] != null; i++)
            {
                chguser(channels[i], oldnick, e.NewNick);
                actiononchan("NICK", oldnick, channels[i], e.NewNick);
            }
        }

        private void monparser_OnMsg(object sender, IrcFormatedMessage Message)
        {
            if (Message.msg.StartsWith("\u0001VERSION\u0001 "))
            {
                // The reply is a NOTICE to the requesting nick. The four version numbers are
                // joined with no separator, so 4, 0, 0 and 0 give "4000".
                sendnotice(
                    "\u0001VERSION SoldaNex! v" + getversion() + " .NET (" + Environment.Version.Major +
                    Environment.Version.MajorRevision + Environment.Version.Minor + Environment.Version.MinorRevision +
                    ") \u0001", GetNickFromMask(Message.from));
                DispInStatus("-" + crlf + "*** CTCP VERSION RECEIVED FROM " + GetNickFromMask(Message.from) + crlf);
            }
            else if (Message.dest == nickname)
            {
                PutOnPrivate(GetNickFromMask(Message.from), Message.msg);
            }
            else
            {
                // Anything else is treated as a channel message and dropped in PutOnChan if no
                // such channel window exists.
                PutOnChan(Message.dest, GetNickFromMask(Message.from), Message.msg);
            }
        }

        /// <summary>
        /// Mode changes aimed at our own nick update nothing visible in a channel.
        /// </summary>
        private void monparser_OnMode(object sender, EventModeArgs e)
        {
            // The destination is reduced with GetNickFromMask before being passed as chgmode's
            // channel argument.
            string chaine = GetNickFromMask(e.Destination);
            // chgmode ignores targets that do not start with "#", so user modes change no list.
            chgmode(e.Origin, chaine, e.Modes);
            if (chaine != nickname) actiononchan("MODE", e.Origin, chaine, e.Modes);
        }

        /// <summary>
        /// e.Nick is compared with our nick unmasked; when we are the one kicked, the channel
        /// window gets KICKEDME.
        /// </summary>
        private void monparser_OnKick(object sender, EventKickArgs e)
        {
            // deluser skips our own nick, so when we are kicked our own entry stays and the window
            // shows KICKEDME.
            deluser(e.Chan, e.Nick);
            if (e.Nick == nickname)
            {
                actiononchan("KICKEDME", GetNickFromMask(e.Origin), e.Chan, e.Reason);
            }
            else
            {
                // The kicked nick and the reason are joined with a tab in a single string for
                // addevent.
                actiononchan("KICK", GetNickFromMask(e.Origin), e.Chan, e.Nick + "\t" + e.Reason);
            }
        }

        /// <summary>
        /// Our own JOIN creates the window asynchronously on the UI thread. Later events for that
        /// channel rely on GetChannel's retry to find it. Other users are added to an existing
        /// window.
        /// </summary>
        private void monparser_OnJoin(object sender, EventJoinArgs e)
        {
            string nick = GetNickFromMask(e.Nick);
            if (nick == nickname)
            {
                if (Thread.CurrentThread.ManagedThreadId != MainThreadId)
                {
                    // Only posted, not waited for. Events that follow for the new channel rely on
                    // GetChannel's retry.
                    BeginInvoke(new SyncCreateChan(createChannel), e.Chan);
                }
                else
                {
                    createChannel(e.Chan);
                }
            }
            else
            {
                // Adds the user and then shows the JOIN line, both through GetChannel with its
                // possible wait.
                newcomer(e.Chan, nick);
                actiononchan("JOIN", nick, e.Chan);
            }
        }

        /// <summary>
        /// The transfer runs on a background thread, so it never blocks the UI and never keeps the
        /// process alive at exit. The tooltip is centered on the form and stays for 60000 ms (60
        /// s).
        /// </summary>
        private void monparser_OnDCC(object sender, EventDCCArgs e)
        {
            DialogResult rst;
            MethodInvoker miProgressBarOn = null;
            // The prompt is modal on the thread that raised the event, so that thread waits for
            // the answer.
            rst = MessageBox.Show(GetNickFromMask(e.Origin) + " sends you" + e.FileName, "DCC Send",
                                  MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
            if (rst == DialogResult.OK)
            {
                // The transfer gets its own thread so the receive loop and the UI carry on while
                // it runs.
                var DccWorker = new Thread(DccWork) {IsBackground = true};
                DccWorker.Start(e);
                toolStripProgressBar1.Value = 0;
                if (miProgressBarOn == null)
                {
                    miProgressBarOn = () =>
                                       {
                                           toolStripProgressBar1.Visible = true;
                                           dccToolTip.SetToolTip(statusStrip1, "Accept ?");
                                           dccToolTip.Show("Accept ?", this,
                                                           new Point(Convert.ToInt32(Size.Width/2),
                                                                     Convert.ToInt32(Size.Height/2)), 60000);
                                       };
                }
                // Showing the bar and tooltip is posted to the UI thread without waiting.
                BeginInvoke(miProgressBarOn);
            }
        }

        private void DccWork(object args)
        {
            var ev = (EventDCCArgs) args;
            // The transfer is built from the file name, address, port and size carried by the DCC
            // event.
            var MyDcc = new DccClient(ev.FileName, ev.Address, ev.Port, ev.Size);
            MyDcc.OnStartReceive += Dcc_OnStartReceive;
            MyDcc.OnError += Dcc_OnError;
            MyDcc.OnFileExists += Dcc_OnFileExists;
            MyDcc.OnProgress += Dcc_OnProgress;
            MyDcc.OnFinished += Dcc_OnFinished;
            // Receiving runs on this worker thread, so the DCC callbacks below marshal with Invoke
            // before touching controls.
            MyDcc.StartReceive();
        }

        private void Dcc_OnFinished(object sender, EventArgs e)
        {
            // Each finished transfer adds another "finished" item to the status strip and hides
            // the progress bar.
            Invoke((MethodInvoker) (() =>
                                        {
                                            var lbl = new Label();
                                            lbl.Text = "finished!";
                                            statusStrip1.Items.Add("finished");
                                            toolStripProgressBar1.Visible = false;
                                        }));
        }

        /// <summary>
        /// Percent is scaled to the bar's Maximum of 1000, so 45 % gives 1000*45/100 = 450.
        /// </summary>
        private void Dcc_OnProgress(object sender, EventProgressArgs e)
        {
            Invoke((MethodInvoker) (() =>
                                        {
                                            toolStripProgressBar1.Value =
                                                Convert.ToInt32(e.Percent*toolStripProgressBar1.Maximum/100f);
                                            // BytePerSec is shown as it is, followed by a "KB/sec"
                                            // suffix.
                                            toolStripProgressBar1.ToolTipText = e.BytePerSec.ToString() +
                                                                                "KB/sec";
                                        }));
        }

        private void Dcc_OnFileExists(object sender, EventArgs e)
        {
        }

        private void Dcc_OnError(object sender, EventArgs e)
        {
            // Any error reported by the transfer is shown with this fixed text.
            AddStatusText("*** Error on connecting to DCC host");
        }

        private void Dcc_OnStartReceive(object sender, EventArgs e)
        {
            // Only the tooltip changes when receiving starts. The bar was already shown by OnDCC.
            toolStripProgressBar1.ToolTipText = "On Progress";
        }

        private void OnListPoolCallBack(object Context)
        {
            var MyContext = (IrcFormatedMessage) Context;
            // Pool callbacks take an object, so the message is cast back before the row is added.
            FullListChan(MyContext);
        }

        private void FullListChan(object ObjectArgs)
        {
            var Args = (IrcFormatedMessage) ObjectArgs;
            // Each row is passed as dest, from and msg from the parsed LIST reply.
            ChanList.AddChan(Args.dest, Args.from, Args.msg);
        }

        /// <summary>
        /// Runs synchronously on the UI thread so ChanList is assigned before OnListStart sets
        /// InUse. ChannelListDisp keeps it to a single list window.
        /// </summary>
        private void CreateListChannelForm()
        {
            MethodInvoker miCreateList = null;
            if (!ChannelListDisp)
            {
                if (miCreateList == null)
                {
                    miCreateList = () =>
                                        {
                                            // Emptyone is taken out so the list button lands
                                            // before it, and it is added back at the end of the
                                            // lambda.
                                            toolStrip2.Items.Remove(Emptyone);
                                            var mylist = new GriddedChannelList();
                                            // The "CList" type is what GetChannelList and
                                            // KillChannelList look for.
                                            var monic = new ChildDescriptor(mylist, toolStrip2.Items.Add("List"), "CList", null);
                                            ChildArray.Add(monic);
                                            monic.Button.Text = "Channel list";
                                            // Image 8 of mesimages is the list icon.
                                            monic.Button.Image = mesimages.Images[8];
                                            monic.Button.TextAlign = ContentAlignment.MiddleLeft;
                                            monic.Button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                                            monic.Button.Size = new Size(102, 26);
                                            monic.Button.ImageAlign = ContentAlignment.TopLeft;
                                            monic.Button.ImageTransparentColor = Color.White;
                                            monic.Button.ImageScaling = ToolStripItemImageScaling.None;
                                            monic.Button.Click += GeneralStripButtonClick;
                                            mylist.MdiParent = this;
                                            mylist.Show();
                                            // Both the flag and ChanList are set inside the
                                            // UI-thread lambda, before Invoke returns to the
                                            // parser thread.
                                            ChannelListDisp = true;
                                            ChanList = mylist;
                                            toolStrip2.Items.Add(Emptyone);
                                        };
                }
                // Invoke waits for the lambda, so ChanList is assigned by the time OnListStart
                // sets InUse.
                Invoke(miCreateList);
            }
        }

        /// <summary>
        /// Strips the leading character and everything from '!' on, so ":bob!u@host" gives "bob". A
        /// mask without '!' is returned unchanged.
        /// </summary>
        private string GetNickFromMask(string Mask)
        {
            if (Mask.Contains('!'))
            {
                int Pos = Mask.IndexOf('!');
                // For ":bob!u@host", Pos is 4 and Substring(1, 3) gives "bob".
                return Mask.Substring(1, Pos - 1);
            }
            else
                return Mask;
        }

        private void chtopic(string dest, string newtops)
        {
            try
            {
                // Replaces the topic of the named channel window.
                ChildDescriptor chan = GetChannel(dest);
                ((ChanForm) chan.Window).changetopic(newtops);
            }
            catch (IndexOutOfRangeException)
            {
            }
        }

        private ChildDescriptor GetChannelList()
        {
            // ChannelListDisp allows at most one CList entry, so First is the only match.
            IEnumerable<ChildDescriptor> lst =
                from c in ChildArray
                where c.Type == "CList"
                select c;
            if (lst.Count() > 0)
            {
                return lst.First();
            }
            return null;
        }

        private ChildDescriptor GetPrivate(Form _win)
        {
            // Matches on both type and window reference. PrivateForm's FormClosed handler passes
            // itself here through KillPrivate.
            IEnumerable<ChildDescriptor> lst =
                from c in ChildArray
                where c.Type == "Private" && c.Window == _win
                select c;
            if (lst.Count() > 0)
            {
                return lst.First();
            }
            
            return null;
        }

        private ChildDescriptor GetPrivate(string name)
        {
            // The nick comparison is exact and case-sensitive, so "Bob" and "bob" are treated as
            // two different private windows.
            IEnumerable<ChildDescriptor> lst =
                from c in ChildArray
                where (c.Type == "Private" && ((PrivateChildArguments)c.Arguments).Name == name)
                select c;
            if (lst.Count() > 0)
            {
                return lst.First();
            }
            return null;
        }

        private ChildDescriptor GetChild(Form _win)
        {
            // Any type except Status is matched, which is why KillChild and MdiChildActivate never
            // act on the status window.
            IEnumerable<ChildDescriptor> lst =
                from c in ChildArray
                where c.Type != "Status" && c.Window == _win
                select c;
            if (lst.Count() > 0)
            {
                return lst.First();
            }
            return null;
        }

        /// <summary>
        /// Copies into a new list so callers can remove from ChildArray while iterating.
        /// </summary>
        private List<ChildDescriptor> GetAllChild()
        {
            IEnumerable<ChildDescriptor> lst =
                from c in ChildArray
                where c.Type != "Status"
                select c;
            var retlist = new List<ChildDescriptor>();
            foreach (ChildDescriptor i in lst)
            {
                retlist.Add(i);
            }
            return retlist;
        }
        /// <summary>
        /// Returns a copy for the same reason; Disconnect removes entries while looping over it.
        /// </summary>
        private List<ChildDescriptor> GetAllChannel()
        {
            IEnumerable<ChildDescriptor> lst =
                from c in ChildArray
                where c.Type== "Channel"
                select c;
            var retlist = new List<ChildDescriptor>();
            foreach (ChildDescriptor i in lst)
            {
                retlist.Add(i);
            }
            return retlist;
        }        

        /// <summary>
        /// First throws InvalidOperationException when no descriptor owns the button.
        /// </summary>
        private ChildDescriptor GetChannel(ToolStripItem _butt)
        {
            IEnumerable<ChildDescriptor> lst =
                from c in ChildArray
                where c.Button == _butt
                select c;
            // Used when a click must resolve to its window through the button reference.
            return lst.First();
        }

        /// <summary>
        /// Throws instead of returning null when the form is not registered.
        /// </summary>
        private ChildDescriptor GetChannel(Form _win)
        {
            IEnumerable<ChildDescriptor> lst =
                from c in ChildArray
                where c.Window == _win
                select c;
            // Any type matches, status included, since only the window reference is compared.
            return lst.First();
        }

        /// <summary>
        /// Looks up a channel window by lowercased name. If it is not there yet, waits up to 250 ms
        /// and retries once, then returns null. A JOIN only posts createChannel to the UI thread,
        /// so messages for a new channel can arrive before its window exists. Only entries whose
        /// Name is already lowercase can match.
        /// </summary>
        private ChildDescriptor GetChannel(string name)
        {
            // The requested name is lowercased, while createChannel stores names as received.
            name = name.ToLower();
            IEnumerable<ChildDescriptor> lst =
                from c in ChildArray
                where c.Type == "Channel" && ((ChannelChildArguments)c.Arguments).Name == name
                select c;
            if (lst.Count() > 0)
            {
                return lst.First();
            }
            // Monitor.Wait releases the lock while waiting, so this is a timed pause of at most
            // 250 ms, not a held lock.
            Monitor.Enter(this);
            // Monitor.Wait may only be called by the owner of the lock, hence the Enter before it.
            Monitor.Wait(this, 250);
            Monitor.Exit(this);
            // The query is rebuilt and runs again over ChildArray after the pause, so a window
            // registered meanwhile is found.
            lst =
                from c in ChildArray
                where c.Type == "Channel" && ((ChannelChildArguments)c.Arguments).Name == name
                select c;
            if (lst.Count() > 0)
            {
                return lst.First();
            }
            return null;
        }

        /// <summary>
        /// Our own nick is never removed here; being kicked is shown through KICKEDME instead.
        /// </summary>
        private void deluser(string channel, string nick)
        {
            try
            {
                if (nick != nickname)
                {
                    ((ChanForm) GetChannel(channel).Window).removeuser(nick);
                }
            }
            catch (IndexOutOfRangeException)
            {
            }
        }

        /// <summary>
        /// Renames the user in the channel's list. The channel is resolved by name, with
        /// GetChannel's possible wait.
        /// </summary>
        private void chguser(string channel, string old, string newnick)
        {
            ((ChanForm) GetChannel(channel).Window).chguser(old, newnick);
        }

        private void newcomer(string channel, string nick)
        {
            // The user object is built from the bare nick and added to the channel's list.
            var abin = new IrcUser(nick);
            ((ChanForm) GetChannel(channel).Window).adduser(abin);
        }

        /// <summary>
        /// If no private window exists, one is created (blocking until it exists) and the method
        /// recurses once to deliver the message. Delivery uses Invoke, so it waits for the window
        /// thread.
        /// </summary>
        private void PutOnPrivate(string _from, string _msg)
        {
            MethodInvoker miOnchan = null;
            {
                // Looked up by the exact sender nick that CreatePvChan_sync stored.
                ChildDescriptor pv = GetPrivate(_from);
                if (pv != null)
                {
                    if (miOnchan == null)
                    {
                        miOnchan = () => ((PrivateForm) pv.Window).addmsg(_from, _msg);
                    }
                    // Invoke blocks until the window's thread has added the line.
                    pv.Window.Invoke(miOnchan);
                }
                else
                {
                    CreatePvChan(_from);
                    // The second pass finds the window CreatePvChan just registered and delivers
                    // through the branch above.
                    PutOnPrivate(_from, _msg);
                }
            }
        }

        /// <summary>
        /// Messages for an unknown channel are dropped. The delivery is posted without waiting.
        /// InvalidOperationException (for example, the window has no handle) is reported in the
        /// status window.
        /// </summary>
        private void PutOnChan(string destination, string from, string toput)
        {
            ChildDescriptor chan = GetChannel(destination);
            if (chan != null)
            {
                var myd_onchan = new SyncPutOnChan(PutOnChan_sync);
                try
                {
                    // The window is passed along as the first argument, so PutOnChan_sync needs no
                    // second lookup.
                    chan.Window.BeginInvoke(myd_onchan, chan.Window, from, toput);
                }
                catch (InvalidOperationException e)
                {
                    DispInStatus("-" + crlf + " Warning, an exeption has occured while putting a message" + crlf);
                    DispInStatus(e.Message);
                }
            }
        }

        private void PutOnChan_sync(ChanForm _win, string _from, string _toput)
        {
            // Runs on the channel window's thread and adds the message there.
            _win.addmsg(_from, _toput);
        }

        private void fullist(string destination, string lesnoms)
        {
            // The window is resolved before the thread check, so the post goes to that channel
            // window.
            ChildDescriptor win = GetChannel(destination);
            if (Thread.CurrentThread.ManagedThreadId != MainThreadId)
            {
                var d = new SyncListDelegate(fullist_sync);
                var asyncargs = new AsyncDispListArgs(destination, lesnoms);
                // Posted to the channel window's thread. fullist_sync repeats the lookup when it
                // runs.
                win.Window.BeginInvoke(d, destination, lesnoms);
            }
            else
            {
                fullist_sync(destination, lesnoms);
            }
        }

        /// <summary>
        /// Each space-separated token becomes one user, so "alice bob carol" gives three. A
        /// trailing space adds an empty token, which is passed on as well.
        /// </summary>
        private void fullist_sync(string destination, string msg)
        {
            ChildDescriptor win = GetChannel(destination);
            // Example: "alice bob " gives ["alice", "bob", ""], so three users are built, the last
            // one with an empty name.
            string[] tocut = msg.Split(' ');
            IrcUser[] tosend;
            tosend = new IrcUser[tocut.Length];
            for (int i = 0; i < tocut.Length; i++)
            {
                var bouh = new IrcUser(tocut[i]);
                tosend[i] = bouh;
            }
            ((ChanForm) win.Window).putlist(tosend);
        }
        #endregion

        #region zones mortes
        private void Button3Click(object sender, EventArgs e)
        {
            openFileDialog1.ShowDialog();
            currfile = openFileDialog1.FileName;
            // Hashing runs on its own thread. The digest reaches the status window through ag and
            // AddStatusText.
            var montest = new Thread(getmd5);
            montest.Start();
        }

        #endregion

        #region FullClose
        /// <summary>
        /// Only the switchbar button and descriptor are removed; the form itself is not closed
        /// here.
        /// </summary>
        public void KillPrivate(Form _win)
        {
            ChildDescriptor Child = GetPrivate(_win);
            if (Child != null)
            {
                // The button goes first, then the descriptor, so the switchbar and ChildArray stay
                // in step.
                toolStrip2.Items.Remove(Child.Button);
                ChildArray.Remove(Child);
            }
        }

        /// <summary>
        /// GetChild never matches the status window, so it can never be removed this way.
        /// </summary>
        public void KillChild(Form _win)
        {
            ChildDescriptor Child = GetChild(_win);
            if (Child != null)
            {
                // Same removal order as KillPrivate, for any non-status window.
                toolStrip2.Items.Remove(Child.Button);
                ChildArray.Remove(Child);
            }
        }

        /// <summary>
        /// After the list is disposed, passing -1 for both sizes asks Windows to trim the process
        /// working set.
        /// </summary>
        public void KillChannelList(Form _win)
        {
            ChildDescriptor Child = GetChannelList();
            if (Child != null)
            {
                toolStrip2.Items.Remove(Child.Button);
                ChildArray.Remove(Child);
                // The form is disposed here, unlike the other Kill methods, which leave their
                // forms alone.
                ChanList.Dispose();
                ChanList = null;
                // Clearing the flag lets the next LIST reply open a new list window.
                ChannelListDisp = false;
                SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, (IntPtr)(-1), (IntPtr)(-1));
            }
        }

        public void KillChannel(Form _win)
        {
            // Looks up the descriptor by window reference before removing its button and registry
            // entry.
            ChildDescriptor Child = GetChannel(_win);
            if (Child != null)
            {
                toolStrip2.Items.Remove(Child.Button);
                ChildArray.Remove(Child);
            }
        }
        #endregion

        #region Window/create management

        /// <summary>
        /// Binds the first switchbar button to the status window. Code elsewhere reaches the status
        /// window as MdiChildren[0].
        /// </summary>
        private void createStatus()
        {
            // toolStrip2.Items[0] is the designer's Status button, so the status window reuses it
            // and needs no new button.
            var monic = new ChildDescriptor(new MonStatus(this), toolStrip2.Items[0], "Status", null);
            monic.Window.MdiParent = this;
            ChildArray.Add(monic);
            // The form is shown after registration, so DispInStatus can reach the window through
            // MyStatus once it is visible.
            monic.Window.Show();
        }

        /// <summary>
        /// The trimmed name is both the button text and the lookup key used by GetChannel.
        /// </summary>
        private void createChannel(string nomchannel)
        {
            string channame = nomchannel;
            // "\n" is trimmed before "\r", so "#a\r\n" becomes "#a".
            channame = channame.TrimEnd("\n".ToCharArray());
            channame = channame.TrimEnd("\r".ToCharArray());
            toolStrip2.Items.Remove(Emptyone);
            // ChanForm receives the untrimmed name, while the button and ChannelChildArguments get
            // the trimmed one.
            ChildDescriptor monic =
                new ChildDescriptor(new ChanForm(this, nomchannel, MdiChildren.Length,
                                                 new ChannelStyle()){MdiParent = this},
                                    toolStrip2.Items.Add(channame), "Channel", new ChannelChildArguments(channame));
            ChildArray.Add(monic);

            monic.Button.TextAlign = ContentAlignment.MiddleLeft;
            monic.Button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            monic.Button.Size = new Size(102, 26);
            monic.Button.ImageAlign = ContentAlignment.TopLeft;
            // Image 4 of mesimages is the channel icon.
            monic.Button.Image = mesimages.Images[4];
            monic.Button.ImageTransparentColor = Color.White;
            monic.Button.ImageScaling = ToolStripItemImageScaling.None;
            monic.Button.Click += GeneralStripButtonClick;
            monic.Window.Show();


            // Putting Emptyone back after the new button keeps "Join ..." last on the switchbar.
            toolStrip2.Items.Add(Emptyone);

            nbenfants++;
            XmlTextReader tmp = null;
            try
            {
                tmp = new XmlTextReader(channame + ".log.xml");
            }
            catch (FileNotFoundException)
            {
            }
        }

        #endregion

        #region declaration
        /// <summary>
        /// Minutes are not zero-padded, so 9:05 shows as "(9:5)".
        /// </summary>
        private string FromMe(string msg)
        {
            return
                "(" + DateTime.Now.Hour + ":" + DateTime.Now.Minute + ")" + "<" + nickname + ">" + msg;
        }

        /// <summary>
        /// Same layout as FromMe with a given nick, for example "(14:7)&lt;bob&gt;hi".
        /// </summary>
        private string FromUser(string exp, string msg)
        {
            return
                "(" + DateTime.Now.Hour + ":" + DateTime.Now.Minute + ")" + "<" + exp + ">" + msg;
        }

        private void MyIrcClient_onSend(string cmd, string dest, string msg)
        {
            switch (cmd)
            {
                case "PRIVMSG":
                    if (msg == "\u0001VERSION\u0001")
                    {
                        AddStatusText("*** CTCP VERSION SENT");
                    }
                    else
                    {
                        PutOnChan(dest, nickname, msg);
                    }
                    break;
                default:
                    break;
            }
        }

        private void Action_onWroteMD5(object sender, EventArgs e)
        {
            // Prints the digest that getmd5 stored just before raising the event.
            AddStatusText(currMD5);
        }
        #region Status

        public void DispInStatus(string message)
        {

            // Before createStatus has run, the message is dropped without a sound.
            if (MyStatus != null) MyStatus.Disp(message);
        }

        /// <summary>
        /// From a worker thread this writes synchronously to the status window. It also clears
        /// currMD5, currfile and the client's receivedlast. A status window must exist, or First
        /// throws.
        /// </summary>
        private void AddStatusText(string monmd5)
        {
            // Only the worker-thread path writes to the status window and clears the shared
            // fields.
            if (Thread.CurrentThread.ManagedThreadId != MainThreadId)
            {
                var syncd_monmd5 = new SyncDelegate(AddStatusText_sync);
                IEnumerable<ChildDescriptor> lst =
                    from c in ChildArray
                    where c.Type == "Status"
                    select c;
                ChildDescriptor stat = lst.First();
                // Invoke blocks the worker until the status window has shown the text.
                stat.Window.Invoke(
                    (MethodInvoker) (() =>
                                         {
                                             ((MonStatus) stat.Window).Disp(monmd5);
                                             currMD5 = null;
                                             currfile = null;
                                             MyIrcClient.receivedlast = null;
                                         }));
            }
            else
            {
                AddStatusText_sync(monmd5);
            }
        }

        private void AddStatusText_sync(string _todisp)
        {
        }

        #endregion
        #region Lowering

        /// <summary>
        /// A button whose text equals _from must exist, or the index runs past the end of Items.
        /// </summary>
        public void FlushSigNewMsg(string _from)
        {
            int i = 0;
            while (toolStrip2.Items[i].Text != _from) i++;
            // Black is the colour used for a window whose messages have been seen. SigNewMsg sets
            // red.
            toolStrip2.Items[i].ForeColor = Color.Black;
        }


        /// <summary>
        /// Marks the button red only while its window is not active; MainForm_MdiChildActivate
        /// resets it to black.
        /// </summary>
        public void SigNewMsg(string _from)
        {
            // The channel is looked up by name, so this is meant for channel windows.
            ChildDescriptor chan = GetChannel(_from);
            if (ActiveMdiChild != chan.Window)
            {
                chan.Button.ForeColor = Color.Red;
            }
        }
        #endregion

        #region mdichild activate
        /// <summary>
        /// Index 2 of the File menu is Connect, given the order its items were filled in.
        /// </summary>
        private void disableconnect()
        {
            fileToolStripMenuItem.DropDownItems[2].Enabled = false;
        }

        /// <summary>
        /// Only plain ToolStripButtons are unchecked, so the "Join ..." drop-down is left alone.
        /// </summary>
        public void ClickSwitch(ChildDescriptor MyChild)
        {
            // Clears every plain button's check mark so only the chosen window's button ends up
            // checked.
            foreach (ToolStripItem item in toolStrip2.Items)
            {
                if (item.GetType() == typeof (ToolStripButton))
                    ((ToolStripButton) item).Checked = false;
            }
            ((ToolStripButton) MyChild.Button).Checked = true;
        }

        /// <summary>
        /// The button must be bound to a descriptor, or First throws.
        /// </summary>
        public void getfocus(ToolStripButton tofocus)
        {
            IEnumerable<ChildDescriptor> lst =
                from c in ChildArray
                where c.Button == tofocus
                select c;
            ChildDescriptor Win = lst.First();
            ClickSwitch(Win);
            // Activation raises MdiChildActivate, which calls getfocus again for the same button.
            ActivateMdiChild(Win.Window);
            // Focus puts keyboard input in the newly active child window.
            Win.Window.Focus();
        }
        #endregion
        #region Events
        /// <summary>
        /// Both accessors lock the instance and share the delegate that getmd5 raises.
        /// </summary>
        public event ThreadWroteMD5Handler OnWroteMD5
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { ag = ag + value; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { ag = ag - value; }
        }

        #endregion
        #endregion

        #region Unused Controls

        private void TextBox1KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void TextBox1KeyPress(object sender, KeyPressEventArgs e)
        {
        }
        #endregion
        #region clicker
        private void MainFormLoad(object sender, EventArgs e)
        {
            // The status window must exist before anything writes status text, and it also claims
            // the Status button.
            createStatus();
            // Fills File > Server List from ServerFactory when the form first loads.
            PopulateServersList("ServersList.xml");
        }

        private void ConnectToolStripMenuItemClick(object sender, EventArgs e)
        {
            // Creation du socket
            Createsocket(hostname, port);
            MyIrcClient.Connect();
        }

        private void ConnectToPreviousServerToolStripMenuItemClick(object sender, EventArgs e)
        {
            // Creation du socket
            Createsocket(hostname, port);
            MyIrcClient.Connect();
        }

        /// <summary>
        /// Registration sends NICK and then USER, as IRC requires, and only then starts reading
        /// replies.
        /// </summary>
        private void MyIrcClient_onConnected(object sender, SocketsArgs e)
        {
            // The nick is sent with a leading space as the command's text.
            MyIrcClient.SendIrcCmd("NICK", string.Empty, " " + nickname);
            // USER takes the literal "localname", the local address, the server host name, and a
            // real name after the colon.
            MyIrcClient.SendIrcCmd("USER", string.Empty, string.Format("localname {0} {1} :SoldaNex! IRC ", MyIrcClient.getlocaladress(), MyIrcClient.hostname));
            // Reading starts only after registration is sent. Received data then arrives through
            // OnReceived.
            MyIrcClient.receivetext();
            // The status title changes to "Status - <host> [<nick>]".
            chgstatustext(nickname);
            MakeBehaviourConnected(true);
        }

        private void MakeBehaviourConnected(bool _state)
        {
            if (Thread.CurrentThread.ManagedThreadId != MainThreadId)
            {
                var d = new SyncBehaviour(MakeBehaviourConnected_sync);
                // Posted without waiting. The buttons change once the UI thread runs the queued
                // call.
                BeginInvoke(d, new object[] {_state});
            }
            else
            {
                MakeBehaviourConnected_sync(_state);
            }
        }

        /// <summary>
        /// statusStrip1.Items[1] is the connection split button. Image 1 means connected and 0
        /// offline. The "Join ..." button is usable only while connected.
        /// </summary>
        private void MakeBehaviourConnected_sync(bool _state)
        {
            if (_state)
            {
                statusStrip1.Items[1].Text = "Connected";
                statusStrip1.Items[1].Image = mesimages.Images[1];
                Emptyone.Enabled = true;
            }
            else
            {
                statusStrip1.Items[1].Text = "Not Connected";
                statusStrip1.Items[1].Image = mesimages.Images[0];
                Emptyone.Enabled = false;
            }
        }

        private void Action_onJoin(object sender, EventArgs e)
        {
        }

        private void GeneralStripButtonClick(object sender, EventArgs e)
        {
            // Channel, private and list buttons all route through this handler to getfocus.
            var tofocus = (ToolStripButton) sender;
            getfocus(tofocus);
        }

        private void ToolStripButton1Click(object sender, EventArgs e)
        {
            // The Status button was bound to the status descriptor in createStatus, so getfocus
            // finds it.
            getfocus((ToolStripButton) sender);
            // Status is the first MDI child, so index 0 gets the focus.
            MdiChildren[0].Focus();
        }

        private void ToolbarToolStripMenuItemClick(object sender, EventArgs e)
        {
            // Visibility and the check mark are flipped together so the menu always matches the
            // toolbar.
            if (toolbarToolStripMenuItem.Checked == true)
            {
                toolStrip1.Visible = false;
                toolbarToolStripMenuItem.Checked = false;
            }
            else
            {
                toolStrip1.Visible = true;
                toolbarToolStripMenuItem.Checked = true;
            }
        }

        private void SwitchbarToolStripMenuItemClick(object sender, EventArgs e)
        {
            // Same toggle for the switchbar.
            if (switchbarToolStripMenuItem.Checked == true)
            {
                toolStrip2.Visible = false;
                switchbarToolStripMenuItem.Checked = false;
            }
            else
            {
                toolStrip2.Visible = true;
                switchbarToolStripMenuItem.Checked = true;
            }
        }

        private void OtherChannelToolStripMenuItemClick(object sender, EventArgs e)
        {
            // The typed text becomes the JOIN text with an empty destination, and "#test" is
            // offered as the default.
            MyIrcClient.SendIrcCmd("JOIN", string.Empty, InputBox("Which Channel ?", "SoldaNex!", "#test"));
        }



        /// <summary>
        /// QUIT is sent only when connected. With no client the NullReferenceException is
        /// swallowed, so closing is never blocked.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (MyIrcClient.connected)
                {
                    MyIrcClient.SendIrcCmd("QUIT", "", "SoldaNex!");
                }
            }
            catch (NullReferenceException)
            {
            }
        }

        private void toolStrip1_Click(object sender, EventArgs e)
        {
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            // The options dialog is modal, so the list is rebuilt only after it closes.
            var monform = new OptionsForm();
            monform.ShowDialog();
            // Rebuilding reloads the server menu from ServerFactory, so it reflects the current
            // list.
            PopulateServersList("ServersList.xml");
        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
        }

        private void toolStripButton4_Click(object sender, EventArgs e)
        {
        }

        private void tileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Arranges all MDI children side by side.
            LayoutMdi(MdiLayout.TileVertical);
        }

        private void ascaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Stacks all MDI children with an offset.
            LayoutMdi(MdiLayout.Cascade);
        }

        /// <summary>
        /// Activating the status window does nothing here, because GetChild skips it.
        /// </summary>
        private void MainForm_MdiChildActivate(object sender, EventArgs e)
        {
            ChildDescriptor actifenf = GetChild(ActiveMdiChild);
            if (actifenf != null)
            {
                // Black clears the red that SigNewMsg sets for unread messages.
                actifenf.Button.ForeColor = Color.Black;
                // getfocus checks this button and clears every other check on the switchbar.
                getfocus((ToolStripButton) actifenf.Button);
            }
        }

        private void irclibrenetnetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            hostname = sender.ToString();
            MyIrcClient.Connect();
        }

        private void disconnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Drops channel buttons and tells the client to disconnect. The client then raises
            // OnDisconnected, which clears MyIrcClient.
            Disconnect();
        }

        private void aboutSoldaNexToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shown modeless, so several About windows can be open at once.
            var monabout = new AboutForm(VERSION);
            monabout.Show();
        }

        private void toolStripComboBox1_Click(object sender, EventArgs e)
        {
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The options dialog is modal. Unlike the toolbar button, this path does not rebuild
            // the server list afterwards.
            var montrucform = new OptionsForm();
            montrucform.ShowDialog();
        }

        private void toolStripProgressBar1_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking hides the DCC bar. OnDCC shows it again for the next transfer.
            toolStripProgressBar1.Visible = false;
        }

        private void dccToolTip_Popup(object sender, PopupEventArgs e)
        {
        }

        /// <summary>
        /// Process.Start on a folder path opens it through the shell. Any failure is reported as a
        /// missing folder and returns null.
        /// </summary>
        private Process OpenFolder(string Path)
        {
            try
            {
                return Process.Start(Path);
            }
            catch (Exception)
            {
                DispInStatus("Download folder not found ...");
                return null;
            }
        }

        private void toolStripButton4_Click_1(object sender, EventArgs e)
        {
            // Received files live in the Received subfolder of DataFolder. OpenFolder reports any
            // failure in the status window.
            OpenFolder(DataFolder + "\\Received\\");
        }

        /// <summary>
        /// Clicking the tray icon toggles the main window's visibility.
        /// </summary>
        private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
        {
            Visible = !Visible;
        }

        /// <summary>
        /// The editor is modal. Reassigning the list makes the setter reparse the active files
        /// before the list is saved.
        /// </summary>
        private void AliasesToolStripButton_Click(object sender, EventArgs e)
        {
            // The editor gets the current list, inactive files included.
            var TheForm = new EditorForm(AliasFileCollection);
            TheForm.ShowDialog();
            // Assigning through the property rebuilds MyAliaseFactory from the files the editor
            // left active.
            AliasFileCollection = TheForm.FileList;
            // Saved after the rebuild, so aliaslist.xml matches what is in effect now.
            WriteAliasFileToXml();
        }

        #endregion
    }
}
