/*
 * Shows a channel's topic and modes in a dialog and turns operator actions into IRC MODE commands.
 * The channel record passed to the constructor is the shared state. SetModes parses a server mode
 * string into it and then calls Regen, which copies it into the controls; the Load handler also
 * calls Regen the first time the form appears. Ban masks arrive through AddToBanList, which
 * marshals onto the UI thread, and checked entries are lifted by sending MODE commands through the
 * parent MainForm's DoCmd. The file also holds a gradient tool strip renderer and IrcUser, which
 * splits an @, % or + rank prefix off a nick.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SoldaNex;
using SoldaNex.Forms;
using System.Drawing.Drawing2D;

namespace SoldaNex
{
    /// <summary>
    /// Channel information dialog. It shows and edits the topic and modes held in a
    /// ChannelChildArguments, and lists bans and invites that an operator can lift.
    /// </summary>
    public class ChanInfoForm : Form
    {
        public delegate void UnbanEventHandler(object sender, string UnBanMask);
        public delegate void ModeEventHandler(object sender, bool set, string type);
        public delegate void UserLimitEventHandler(object sender, int limit);
        public delegate void KeyChangedEventHandler(object sender, string key);

        public event UnbanEventHandler OnUnban;
        public event ModeEventHandler OnModeChange;
        public event UserLimitEventHandler OnLimitChange;
        public event KeyChangedEventHandler OnKeyChange;

        /// <summary>
        /// SetModes writes the channel's flags, key and limit into this record and Regen reads them
        /// back into the controls, so it must be set before either runs.
        /// </summary>
        private ChannelChildArguments Args;

        /// <summary>
        /// Besides the caption, this is the channel argument of every MODE command sent from
        /// btnApply_Click.
        /// </summary>
        private string channelnameField;
        /// <summary>
        /// Setting the name also sets the window caption.
        /// </summary>
        public string ChannelName
        {
            get { return channelnameField; }
            set
            {
                channelnameField = value;
                this.Text = value;
            }
        }

        public ChanInfoForm(string _ChannelName, ChannelChildArguments _args)
        {
            // ChannelName is assigned after InitializeComponent so that the caption it sets is not
            // replaced by any caption applied from the resources there.
            InitializeComponent();
            ChannelName = _ChannelName;
            // Args only has to be in place before the form is shown, because Regen, which reads
            // it, first runs from the Load handler.
            Args = _args;
        }

        /// <summary>
        /// Copies the channel record into the controls. When the user is not an operator, every
        /// editing control is made read-only or disabled.
        /// </summary>
        private void Regen()
        {
            chkInvite.Checked = Args.modeInvite;
            chkModerated.Checked = Args.modeModerated;
            chkNoExMsg.Checked = Args.modeExternalMsg;
            chkOpsTops.Checked = Args.modeOnlySetTopic;
            chkPrivate.Checked = Args.modePrivate;
            chkSecret.Checked = Args.modeSecret;
            // A limit of zero or less counts as no limit, so the box is left unchecked.
            if (Args.UserLimit > 0)
            {
                chkLimit.Checked = true;
                txtLimit.Text = Args.UserLimit.ToString();
            }
            else
            {
                chkLimit.Checked = false;
                txtLimit.Text = string.Empty;
            }
            // A null key and an empty key both mean no key.
            if (Args.Key != null && Args.Key != string.Empty)
            {
                chkKey.Checked = true;
                txtKey.Text = Args.Key;
            }
            else
            {
                chkKey.Checked = false;
                txtKey.Text = string.Empty;
            }
            txtTopic.Text = Args.Topic;
            // The non-operator branch only disables controls, so the checkboxes above still show
            // the current modes even though they cannot be changed.
            if (!Args.ImOp)
            {
                txtKey.ReadOnly = true;
                txtTopic.ReadOnly = true;
                chkInvite.Enabled = false;
                chkKey.Enabled = false;
                chkLimit.Enabled = false;
                chkModerated.Enabled = false;
                chkNoExMsg.Enabled = false;
                chkOpsTops.Enabled = false;
                chkPrivate.Enabled = false;
                chkSecret.Enabled = false;
                checkedListBox1.Enabled = false;
                checkedListBox2.Enabled = false;
                txtLimit.ReadOnly = true;
            }
        }

        /// <summary>
        /// Runs once when the form is first shown; later refreshes come from SetModes calling
        /// Regen.
        /// </summary>
        private void ChnInfo_Load(object sender, EventArgs e)
        {
            Regen();
        }

        /// <summary>
        /// The unban, remove-invite and apply buttons share this handler and are told apart by
        /// control Name, so renaming a button changes which branch runs.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            // Only the two named cases do anything, so a click whose button name matches neither
            // falls through the switch with no effect.
            switch (btn.Name)
            {
                case "btnUnban":
                    // Sends one MODE -b command for each checked mask.
                    foreach (object item in checkedListBox1.CheckedItems)
                    {
                        (this.ParentForm as MainForm).DoCmd("MODE", new string[] { channelnameField, "-b", item as string });
                    }
                    break;
                case "btnRemoveInvite":
                    // Sends one MODE -I command for each checked entry.
                    foreach (object item in checkedListBox2.CheckedItems)
                    {
                        (this.ParentForm as MainForm).DoCmd("MODE", new string[] { channelnameField, "-I", item as string });
                    }
                    break;
            }
        }

        /// <summary>
        /// Invoke runs the add on the list's UI thread and waits for it, so this can be called from
        /// a network thread.
        /// </summary>
        public void AddToBanList(string Mask)
        {
            // Invoke needs the list's window handle, so the form must have been created before
            // masks are added this way.
            checkedListBox1.Invoke(new MethodInvoker(() =>
            {
                checkedListBox1.Items.Add(Mask);
            }));
        }

        /// <summary>
        /// Replaces the channel's modes with the ones in Modes. Every flag, the key and the limit
        /// are cleared first, so a mode missing from the string ends up off.
        /// </summary>
        public void SetModes(string Modes, string Extra)
        {
            Args.modeExternalMsg = Args.modeInvite = Args.modeModerated = Args.modeOnlySetTopic = Args.modePrivate = Args.modeSecret = false;
            Args.Key = string.Empty;
            Args.UserLimit = 0;
            // With zero or one character, every mode stays cleared.
            if (Modes.Length > 1)
            {
                // For "+ntk" last is 3, so the loop reads 'n', 't' and 'k' at indexes 1 to 3.
                int last = Modes.Length - 1;
                // Index 0 is never read as a mode letter.
                // Extra holds the parameters in the order of their letters, e.g. "+kl key 50".
                string[] extras = (Extra ?? string.Empty).Split(' ');
                // e points at the next unused parameter and is shared by 'k' and 'l', so their
                // order in Modes decides which parameter each gets: "+lk" with Extra "50 key"
                // gives limit 50 and key "key".
                int e = 0;
                for (int i = 1; i <= last; i++)
                {
                    // Letters not listed here, including a '+' or '-' after index 0, are skipped
                    // without using a parameter.
                    switch (Modes[i])
                    {
                        case 'm':
                            Args.modeModerated = true;
                            break;
                        case 't':
                            Args.modeOnlySetTopic = true;
                            break;
                        case 'n':
                            Args.modeExternalMsg = true;
                            break;
                        case 'i':
                            Args.modeInvite = true;
                            break;
                        // 'k' and 'l' each take the next parameter.
                        case 'k':
                            // The Math.Min clamp reuses the last parameter when letters outnumber
                            // parameters, e.g. "+kl" with Extra "key" sets Key to "key" and then
                            // parses "key" as the limit, giving 0. A null Extra becomes a single
                            // empty parameter, so the key ends up empty.
                            Args.Key = extras[Math.Min(e++, extras.Length - 1)];
                            break;
                        case 'l':
                            // TryParse sets the limit to 0 when the parameter is not a number, e.g.
                            // "abc" gives 0 and "50" gives 50.
                            int.TryParse(extras[Math.Min(e++, extras.Length - 1)], out Args.UserLimit);
                            break;
                        case 'p':
                            Args.modePrivate = true;
                            break;
                        case 's':
                            Args.modeSecret = true;
                            break;
                    }
                }
            }
            // Regen writes to the controls directly, so unlike AddToBanList this method has to be
            // called on the UI thread.
            Regen();
        }

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes, positions and texts come from the form's resources through ApplyResources. All
        /// three buttons are wired to btnApply_Click, and Load is wired to ChnInfo_Load.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ChanInfoForm));
            this.splitContainer1 = new SplitContainer();
            this.label1 = new Label();
            this.txtTopic = new TextBox();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.btnUnban = new Button();
            this.checkedListBox1 = new CheckedListBox();
            this.tabPage2 = new TabPage();
            this.btnRemoveInvite = new Button();
            this.checkedListBox2 = new CheckedListBox();
            this.tabPage3 = new TabPage();
            this.btnApply = new Button();
            this.label2 = new Label();
            this.txtLimit = new TextBox();
            this.txtKey = new TextBox();
            this.chkSecret = new CheckBox();
            this.chkPrivate = new CheckBox();
            this.chkLimit = new CheckBox();
            this.chkKey = new CheckBox();
            this.chkModerated = new CheckBox();
            this.chkInvite = new CheckBox();
            this.chkNoExMsg = new CheckBox();
            this.chkOpsTops = new CheckBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            this.splitContainer1.Panel1.Controls.Add(this.txtTopic);
            this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtTopic
            // 
            resources.ApplyResources(this.txtTopic, "txtTopic");
            this.txtTopic.Name = "txtTopic";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.btnUnban);
            this.tabPage1.Controls.Add(this.checkedListBox1);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // btnUnban
            // 
            resources.ApplyResources(this.btnUnban, "btnUnban");
            this.btnUnban.Name = "btnUnban";
            this.btnUnban.UseVisualStyleBackColor = true;
            this.btnUnban.Click += new EventHandler(this.btnApply_Click);
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.FormattingEnabled = true;
            resources.ApplyResources(this.checkedListBox1, "checkedListBox1");
            this.checkedListBox1.Name = "checkedListBox1";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.btnRemoveInvite);
            this.tabPage2.Controls.Add(this.checkedListBox2);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // btnRemoveInvite
            // 
            resources.ApplyResources(this.btnRemoveInvite, "btnRemoveInvite");
            this.btnRemoveInvite.Name = "btnRemoveInvite";
            this.btnRemoveInvite.UseVisualStyleBackColor = true;
            this.btnRemoveInvite.Click += new EventHandler(this.btnApply_Click);
            // 
            // checkedListBox2
            // 
            this.checkedListBox2.FormattingEnabled = true;
            resources.ApplyResources(this.checkedListBox2, "checkedListBox2");
            this.checkedListBox2.Name = "checkedListBox2";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.btnApply);
            this.tabPage3.Controls.Add(this.label2);
            this.tabPage3.Controls.Add(this.txtLimit);
            this.tabPage3.Controls.Add(this.txtKey);
            this.tabPage3.Controls.Add(this.chkSecret);
            this.tabPage3.Controls.Add(this.chkPrivate);
            this.tabPage3.Controls.Add(this.chkLimit);
            this.tabPage3.Controls.Add(this.chkKey);
            this.tabPage3.Controls.Add(this.chkModerated);
            this.tabPage3.Controls.Add(this.chkInvite);
            this.tabPage3.Controls.Add(this.chkNoExMsg);
            this.tabPage3.Controls.Add(this.chkOpsTops);
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new EventHandler(this.btnApply_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // txtLimit
            // 
            resources.ApplyResources(this.txtLimit, "txtLimit");
            this.txtLimit.Name = "txtLimit";
            // 
            // txtKey
            // 
            resources.ApplyResources(this.txtKey, "txtKey");
            this.txtKey.Name = "txtKey";
            // 
            // chkSecret
            // 
            resources.ApplyResources(this.chkSecret, "chkSecret");
            this.chkSecret.Name = "chkSecret";
            this.chkSecret.UseVisualStyleBackColor = true;
            // 
            // chkPrivate
            // 
            resources.ApplyResources(this.chkPrivate, "chkPrivate");
            this.chkPrivate.Name = "chkPrivate";
            this.chkPrivate.UseVisualStyleBackColor = true;
            // 
            // chkLimit
            // 
            resources.ApplyResources(this.chkLimit, "chkLimit");
            this.chkLimit.Name = "chkLimit";
            this.chkLimit.UseVisualStyleBackColor = true;
            // 
            // chkKey
            // 
            resources.ApplyResources(this.chkKey, "chkKey");
            this.chkKey.Name = "chkKey";
            this.chkKey.UseVisualStyleBackColor = true;
            // 
            // chkModerated
            // 
            resources.ApplyResources(this.chkModerated, "chkModerated");
            this.chkModerated.Name = "chkModerated";
            this.chkModerated.UseVisualStyleBackColor = true;
            // 
            // chkInvite
            // 
            resources.ApplyResources(this.chkInvite, "chkInvite");
            this.chkInvite.Name = "chkInvite";
            this.chkInvite.UseVisualStyleBackColor = true;
            // 
            // chkNoExMsg
            // 
            resources.ApplyResources(this.chkNoExMsg, "chkNoExMsg");
            this.chkNoExMsg.Name = "chkNoExMsg";
            this.chkNoExMsg.UseVisualStyleBackColor = true;
            // 
            // chkOpsTops
            // 
            resources.ApplyResources(this.chkOpsTops, "chkOpsTops");
            this.chkOpsTops.Name = "chkOpsTops";
            this.chkOpsTops.UseVisualStyleBackColor = true;
            // 
            // ChanInfoForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChanInfoForm";
            this.Load += new EventHandler(this.ChnInfo_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.ResumeLayout(false);
        }

        private SplitContainer splitContainer1;
        private Label label1;
        private TextBox txtTopic;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private Button btnUnban;
        /// <summary>
        /// checkedListBox1 holds the ban masks added by AddToBanList, and checkedListBox2 holds the
        /// invite entries that btnRemoveInvite lifts.
        /// </summary>
        private CheckedListBox checkedListBox1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private Button btnRemoveInvite;
        private CheckedListBox checkedListBox2;
        private CheckBox chkSecret;
        private CheckBox chkPrivate;
        private CheckBox chkLimit;
        private CheckBox chkKey;
        private CheckBox chkModerated;
        private CheckBox chkInvite;
        private CheckBox chkNoExMsg;
        private CheckBox chkOpsTops;
        private Label label2;
        private TextBox txtLimit;
        private TextBox txtKey;
        private Button btnApply;
    }

    /// <summary>
    /// Fills tool strip backgrounds with a gradient from ControlLightLight to ControlDark at a 92
    /// degree angle.
    /// </summary>
    class MenuRenderer : ToolStripSystemRenderer
    {
        /// <summary>
        /// The brush spans the whole tool strip's client rectangle while only AffectedBounds is
        /// filled, so a partial repaint samples the same gradient and the strip stays seamless. The
        /// using block disposes the brush after the fill.
        /// </summary>
        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            using (var brush = new LinearGradientBrush(e.ToolStrip.ClientRectangle, SystemColors.ControlLightLight,
			    SystemColors.ControlDark, 92, true))
                e.Graphics.FillRectangle(brush, e.AffectedBounds);
        }
    }
    /// <summary>
    /// Represents a user in a channel.
    /// </summary>
    public class IrcUser
    {
        /// <summary>
        /// Holds the nick as shown, rank prefix included.
        /// </summary>
        public string complete;
        /// <summary>
        /// Setting this rebuilds complete from rank and name, e.g. rank "+" and name "bob" give
        /// "+bob". A null rank adds nothing.
        /// </summary>
        public string dyname
        {
            get { return name; }
            set
            {
                name = value;
                complete = rank + name;
            }
        }
        public string name;
        public string rawname;
        public string wadd;
        /// <summary>
        /// Stays null for a nick without a prefix and for the parameterless constructor.
        /// </summary>
        public string rank;
        public bool IsOpped, IsVoiced, IsHalfOp;

        public IrcUser(string nick)
        {
            string ug;
            char tr = nick[0];
            ug = tr.ToString();
            this.IsOpped = false;
            this.IsVoiced = false;
            this.IsHalfOp = false;
            switch (ug)
            {
                case "@":
                    this.name = nick.Substring(1);
                    this.rank = "@";
                    this.complete = nick;
                    IsOpped = true;
                    break;
                case "%":
                    this.name = nick.Substring(1);
                    this.complete = nick;
                    this.rank = "%";
                    IsHalfOp = true;
                    break;
                case "+":
                    this.name = nick.Substring(1);
                    this.complete = nick;
                    this.rank = "+";
                    IsVoiced = true;
                    break;
                default:
                    this.name = nick;
                    this.complete = name;
                    break;
            }
        }
        /// <summary>
        /// name, rank and complete are left null here, so ToString returns null until dyname is
        /// set.
        /// </summary>
        public IrcUser()
        {
          IsOpped = false;
            IsVoiced = false;
            IsHalfOp = false;
        }

        /// <summary>
        /// Returns the nick with its rank prefix.
        /// </summary>
        public override string ToString()
        {
            // Writing the name field directly does not refresh complete; only the dyname setter
            // rebuilds it.
            return (complete);
        }
    }

}
