using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using SoldaNex.Forms;

namespace SoldaNex
{
    public class StatusForm : Form
    {
        public delegate void SyncFillRichText(string _msg, Color _Fore, Color _Back);

        private MainForm papa;
        /// <summary>
        /// Recorded in the constructor, so the form must be built on the UI thread; AddMsgColor
        /// compares against it to decide whether to BeginInvoke.
        /// </summary>
        private int MainThreadId;

        public StatusForm(MainForm monpapa)
        {
            papa = monpapa;
            InitializeComponent();
            MainThreadId = Thread.CurrentThread.ManagedThreadId;
        }

        /// <summary>
        /// Any string int.Parse rejects gives false, including empty or out-of-range input; here it
        /// only sees single characters.
        /// </summary>
        public bool IsNumeric(string s)
        {
            try
            {
                int.Parse(s);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// '0' and any other character give the fallback.
        /// </summary>
        private Color GetIrcColor(char code, Color fallback)
        {
            switch (code)
            {
                case '1': return Color.Black;
                case '2': return Color.DarkBlue;
                case '3': return Color.Green;
                case '4': return Color.Red;
                case '5': return Color.Brown;
                case '6': return Color.Purple;
                case '7': return Color.Orange;
                case '8': return Color.Yellow;
                case '9': return Color.PaleGreen;
                default: return fallback;
            }
        }

        private void AddMsgColor(string _msg, Color _Fore, Color _Back)
        {
            if (Thread.CurrentThread.ManagedThreadId != MainThreadId)
            {
                SyncFillRichText fill = new SyncFillRichText(AddMsgColor);
                this.BeginInvoke(fill, new object[] { _msg, _Fore, _Back });
                return;
            }
            Color fore = Color.BurlyWood;
            Color back = richTextBox1.BackColor;
            if (_msg.Contains("\u0003"))
            {
                int pos = 0;
                while (pos < _msg.Length && _msg[pos] != '\u0003')
                {
                    pos++;
                }
                string before = _msg.Substring(0, pos);
                if (pos + 1 < _msg.Length && IsNumeric(_msg[pos + 1].ToString()))
                {
                    fore = GetIrcColor(_msg[pos + 1], Color.BurlyWood);
                }
                string rest;
                if (pos + 3 < _msg.Length && _msg[pos + 2] == ',' && IsNumeric(_msg[pos + 3].ToString()))
                {
                    rest = _msg.Substring(pos + 4, _msg.Length - before.Length - 4);
                    back = GetIrcColor(_msg[pos + 3], richTextBox1.BackColor);
                    FillRichBox_sync(before, _Fore, _Back);
                }
                else
                {
                    // Only the digits of the code are skipped: none for a reset, one or two for a
                    // colour. A two-digit colour from 01 to 09 takes its second digit.
                    int digits = 0;
                    while (digits < 2 && pos + 1 + digits < _msg.Length && IsNumeric(_msg[pos + 1 + digits].ToString())) digits++;
                    if (digits == 2) fore = _msg[pos + 1] == '0' ? GetIrcColor(_msg[pos + 2], Color.BurlyWood) : Color.BurlyWood;
                    rest = _msg.Substring(pos + 1 + digits);
                    // Writes before with only the caller's foreground set.
                    richTextBox1.SelectionStart = richTextBox1.Text.Length;
                    richTextBox1.SelectionProtected = false;
                    richTextBox1.SelectionStart = richTextBox1.Text.Length;
                    richTextBox1.SelectionColor = _Fore;
                    richTextBox1.SelectedText = before;
                    richTextBox1.SelectionProtected = true;
                    richTextBox1.SelectionStart = richTextBox1.Text.Length + 1;
                    richTextBox1.ScrollToCaret();
                }
                AddMsgColor(rest, fore, back);
                return;
            }
            FillRichBox_sync(_msg, _Fore, _Back);
        }

        /// <summary>
        /// Appends at the end: it unprotects the insertion point, sets colours, inserts through
        /// SelectedText, then protects it again and scrolls. It must run on the UI thread.
        /// </summary>
        private void FillRichBox_sync(string _msg, Color _Fore, Color _Back)
        {
            richTextBox1.SelectionStart = richTextBox1.Text.Length;
            richTextBox1.SelectionProtected = false;
            richTextBox1.SelectionStart = richTextBox1.Text.Length;
            richTextBox1.SelectionColor = _Fore;
            richTextBox1.SelectionBackColor = _Back;
            richTextBox1.SelectedText = _msg;
            richTextBox1.SelectionProtected = true;
            richTextBox1.SelectionStart = richTextBox1.Text.Length + 1;
            richTextBox1.ScrollToCaret();
        }

        public void Disp(string msg, Color _ForeColor, Color _BackColor)
        {
        }

        public void Disp(string msg)
        {
            AddMsgColor(msg, Color.BurlyWood, richTextBox1.BackColor);
        }

        /// <summary>
        /// Shows msg as a line of its own.
        /// </summary>
        public void WriteLine(string msg)
        {
            // "done" gains a newline while "done\n" is shown unchanged.
            Disp(msg.EndsWith("\n") ? msg : msg + "\n");
        }

        private void MonStatusMouseEnter(object sender, EventArgs e)
        {
            Opacity = 1d;
        }

        private void MonStatusMouseLeave(object sender, EventArgs e)
        {
            Opacity = 0.2;
        }

        private void MonStatusFormClosing(object sender, FormClosingEventArgs e)
        {
            // Any other close is cancelled, so the window stays open.
            if (e.CloseReason != CloseReason.MdiFormClosing)
            {
                e.Cancel = true;
            }
        }

        private void MonStatusLoad(object sender, EventArgs e)
        {
            richTextBox1.Text += "<:> Welcome to SoldaNex! <:>\n";
            richTextBox1.ScrollToCaret();
        }

        private void TextBox1TextChanged(object sender, EventArgs e)
        {
        }

        private void RichTextBox1TextChanged(object sender, EventArgs e)
        {
            richTextBox1.SelectionStart = richTextBox1.Rtf.Length;
            // Focus moves to the input box only when this is the active MDI child, so text
            // arriving in a background status window does not take focus.
            if (papa.ActiveMdiChild == this)
            {
                textBox1.Focus();
            }
            richTextBox1.ScrollToCaret();
        }

        private void RichTextBox1Enter(object sender, EventArgs e)
        {
        }

        private void RichTextBox1Click(object sender, EventArgs e)
        {
            textBox1.Focus();
        }

        private void MonStatusShown(object sender, EventArgs e)
        {
            textBox1.Focus();
        }

        private void MonStatusActivated(object sender, EventArgs e)
        {
        }

        private void MonStatusFormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void richTextBox1_MouseClick(object sender, MouseEventArgs e)
        {
            textBox1.Focus();
        }

        private void richTextBox1_DoubleClick(object sender, EventArgs e)
        {
            textBox1.Focus();
        }

        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Handled stops the text box from processing the carriage return; empty lines are
            // passed on too.
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
                string line = textBox1.Text;
                papa.Treatline(line, "\tStatus");
                textBox1.Clear();
            }
        }

        /// <summary>
        /// Every change to a non-empty selection copies the selected text to the clipboard.
        /// </summary>
        private void richTextBox1_SelectionChanged(object sender, EventArgs e)
        {
            // Caret moves with nothing selected, including those AddMsgColor makes, copy nothing.
            if (richTextBox1.SelectionLength > 0)
                Clipboard.SetData(DataFormats.StringFormat, richTextBox1.SelectedText);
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
        /// The input panel is fixed in height and its splitter locked, so resizing only grows the
        /// output box; the initial 0.2 opacity matches MonStatusMouseLeave.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(StatusForm));
            this.splitContainer1 = new SplitContainer();
            this.richTextBox1 = new RichTextBox();
            this.textBox1 = new TextBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = SystemColors.Control;
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.FixedPanel = FixedPanel.Panel2;
            this.splitContainer1.ForeColor = Color.White;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.richTextBox1);
            this.splitContainer1.Panel2.Controls.Add(this.textBox1);
            this.splitContainer1.Size = new Size(539, 387);
            this.splitContainer1.SplitterDistance = 361;
            this.splitContainer1.SplitterIncrement = 5;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 0;
            // 
            // richTextBox1
            // 
            this.richTextBox1.BackColor = Color.Black;
            this.richTextBox1.BorderStyle = BorderStyle.None;
            this.richTextBox1.Dock = DockStyle.Fill;
            this.richTextBox1.ForeColor = Color.SandyBrown;
            this.richTextBox1.Location = new Point(0, 0);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.ShowSelectionMargin = true;
            this.richTextBox1.Size = new Size(539, 361);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "";
            this.richTextBox1.MouseClick += new MouseEventHandler(this.richTextBox1_MouseClick);
            this.richTextBox1.Enter += new EventHandler(this.RichTextBox1Enter);
            this.richTextBox1.DoubleClick += new EventHandler(this.richTextBox1_DoubleClick);
            this.richTextBox1.SelectionChanged += new EventHandler(this.richTextBox1_SelectionChanged);
            this.richTextBox1.TextChanged += new EventHandler(this.RichTextBox1TextChanged);
            this.richTextBox1.Click += new EventHandler(this.RichTextBox1Click);
            // 
            // textBox1
            // 
            this.textBox1.BackColor = Color.Black;
            this.textBox1.Dock = DockStyle.Bottom;
            this.textBox1.ForeColor = Color.White;
            this.textBox1.Location = new Point(0, 5);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(539, 20);
            this.textBox1.TabIndex = 0;
            this.textBox1.KeyPress += new KeyPressEventHandler(this.textBox1_KeyPress);
            this.textBox1.TextChanged += new EventHandler(this.TextBox1TextChanged);
            // 
            // MonStatus
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(539, 387);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MonStatus";
            this.Opacity = 0.2;
            this.Text = "Status";
            this.TransparencyKey = Color.DarkGray;
            this.FormClosed += new FormClosedEventHandler(this.MonStatusFormClosed);
            this.Shown += new EventHandler(this.MonStatusShown);
            this.MouseEnter += new EventHandler(this.MonStatusMouseEnter);
            this.Activated += new EventHandler(this.MonStatusActivated);
            this.MouseLeave += new EventHandler(this.MonStatusMouseLeave);
            this.FormClosing += new FormClosingEventHandler(this.MonStatusFormClosing);
            this.Load += new EventHandler(this.MonStatusLoad);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private TextBox textBox1;
        private RichTextBox richTextBox1;
        private SplitContainer splitContainer1;
    }
}
