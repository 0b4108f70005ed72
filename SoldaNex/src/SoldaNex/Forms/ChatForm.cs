/*
 * The base for channel and private windows. It holds a read-only text area and an input box, and
 * hands each line typed with Enter to MainForm.Treatline with this window's name. ShowLine and
 * ShowEvent format incoming text using the ChannelStyle chosen at creation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SoldaNex.Controls;

namespace SoldaNex.Forms
{
    /// <summary>
    /// What channel and private windows share: the text area framed by a ChannelStyle and the
    /// input box whose lines go to MainForm.Treatline.
    /// </summary>
    public class ChatForm : Form
    {
        public string nom;
        protected readonly MainForm Papa;
        private readonly ChannelStyle _style;
        protected readonly IrcRichTextBox TextArea = new IrcRichTextBox { Name = "TextArea", Dock = DockStyle.Fill, ReadOnly = true, BackColor = Color.White };
        protected readonly TextBox InputBox = new TextBox { Dock = DockStyle.Bottom, Name = "InputBox" };

        protected ChatForm(MainForm papa, string name, ChannelStyle style)
        {
            Papa = papa;
            nom = name;
            _style = style;
            Text = name;
            ClientSize = new Size(560, 360);
            Controls.Add(TextArea);
            Controls.Add(InputBox);
            InputBox.KeyPress += InputBox_KeyPress;
            Shown += (s, e) => InputBox.Focus();
        }

        private void InputBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter sends; other keys type normally.
            if (e.KeyChar != '\r') return;
            // Marking it handled stops the TextBox from processing the Enter character itself.
            e.Handled = true;
            string line = InputBox.Text;
            InputBox.Clear();
            SendLine(line);
        }

        private void SendLine(string line)
        {
            Papa.Treatline(line, nom);
        }

        /// <summary>
        /// "(time) >nick< text", with the style's delimiters and colours.
        /// </summary>
        protected void ShowLine(string from, string msg)
        {
            // For example, with disptime on, time delimiters "(" ")" and nick delimiters ">" "<",
            // the line reads "(14:05) >bob< hi".
            string time = _style.disptime ? _style.timelimitbeg + DateTime.Now.ToString("HH:mm") + _style.timelimitend + " " : string.Empty;
            TextArea.AddRTF(time + _style.nicklimitbeg + from + _style.nicklimitend + " " + msg.TrimEnd());
        }

        protected void ShowEvent(string text)
        {
            // Events are prefixed with the IRC colour control character and colour number 03.
            TextArea.AddRTF("\u0003" + "03*** " + text.TrimEnd());
        }
    }
}
