/*
 * A fixed-size dialog showing the client name and the version string passed in, closed by its OK
 * button.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SoldaNex.Forms
{
    public class AboutForm : Form
    {
        public AboutForm(string version)
        {
            Text = "About SoldaNex!";
            ClientSize = new Size(260, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            var label = new Label { Text = "SoldaNex! IRC client\nVersion " + version, Location = new Point(12, 12), Size = new Size(236, 40), Name = "Version" };
            var ok = new Button { Text = "OK", Location = new Point(173, 64) };
            ok.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { label, ok });
            // Makes Enter press OK and close the dialog.
            AcceptButton = ok;
        }
    }
}
