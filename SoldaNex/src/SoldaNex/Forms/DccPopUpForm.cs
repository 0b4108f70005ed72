using System.Drawing;
using System.Windows.Forms;

namespace SoldaNex.Forms
{
    /// <summary>
    /// A small notice that a transfer is coming.
    /// </summary>
    public class DccPopUpForm : Form
    {
        public DccPopUpForm()
        {
            Text = "DCC";
            ClientSize = new Size(220, 50);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Controls.Add(new Label { Text = "Incoming file transfer...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }
    }
}
