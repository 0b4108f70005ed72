/*
 * A modal dialog that asks for one line of text. The caller sets FormCaption, FormPrompt and
 * optionally DefaultValue, shows the dialog, then reads InputResponse. The OK and Cancel buttons
 * carry DialogResult values, so a click on either closes a dialog shown with ShowDialog.
 * AcceptButton and CancelButton also map Enter and Escape to them.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SoldaNex.Forms
{
    /// <summary>
    /// Asks for one line of text; OK gives the typed text, Cancel an empty one.
    /// </summary>
    public class InputBoxForm : Form
    {
        private readonly Label _prompt = new Label { Location = new Point(12, 12), AutoSize = true };
        private readonly TextBox _input = new TextBox { Location = new Point(12, 36), Width = 276, Name = "Input" };

        public InputBoxForm()
        {
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(132, 68), Name = "OK" };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(213, 68) };
            ClientSize = new Size(300, 104);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            Controls.AddRange(new Control[] { _prompt, _input, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string FormPrompt
        {
            get { return _prompt.Text; }
            set { _prompt.Text = value; }
        }

        public string FormCaption
        {
            get { return Text; }
            set { Text = value; }
        }

        public string DefaultValue
        {
            get { return _input.Text; }
            // Reading this gives the text box's current contents, which the user may have edited,
            // not just the value first set.
            set { _input.Text = value; }
        }

        /// <summary>
        /// Only OK returns the typed text, so OK on an empty box and Cancel both give string.Empty.
        /// For example, typing "foo" and pressing Escape yields "".
        /// </summary>
        public string InputResponse => DialogResult == DialogResult.OK ? _input.Text : string.Empty;
    }
}
