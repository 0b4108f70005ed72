/*
 * User control showing an IrcRichTextBox above a one-line input box, built from the constructor.
 */
namespace SoldaNex.Controls
{
    using System.Windows.Forms;

    public class ircChatBox : UserControl
    {
        private System.ComponentModel.IContainer components;
        private IrcRichTextBox ircRichTextBox1;
        private TextBox textBox1;

        public ircChatBox()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Rich box spans y 0 to 253 and the input box y 256 to 276, filling the 331 by 276
        /// control.
        /// </summary>
        private void InitializeComponent()
        {
            textBox1 = new TextBox();
            ircRichTextBox1 = new IrcRichTextBox();
            SuspendLayout();
            // 
            // textBox1
            // 
            textBox1.BorderStyle = BorderStyle.FixedSingle;
            textBox1.Location = new System.Drawing.Point(0, 256);
            textBox1.Name = "textBox1";
            textBox1.Size = new System.Drawing.Size(331, 20);
            textBox1.TabIndex = 1;
            // 
            // ircRichTextBox1
            // 
            ircRichTextBox1.BorderStyle = BorderStyle.FixedSingle;
            ircRichTextBox1.Location = new System.Drawing.Point(0, 0);
            ircRichTextBox1.Name = "ircRichTextBox1";
            ircRichTextBox1.Size = new System.Drawing.Size(331, 253);
            ircRichTextBox1.TabIndex = 0;
            ircRichTextBox1.Text = "";
            // 
            // ircChatBox
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(textBox1);
            Controls.Add(ircRichTextBox1);
            Name = "ircChatBox";
            Size = new System.Drawing.Size(331, 276);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
