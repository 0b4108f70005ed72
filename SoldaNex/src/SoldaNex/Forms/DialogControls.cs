using System;
using System.Drawing;
using System.Windows.Forms;

namespace SoldaNex.Forms
{
    /// <summary>
    /// The captions and buttons that the options and editor dialogs lay out.
    /// </summary>
    internal static class DialogControls
    {
        public static Label Caption(string text, int y, int x = 8)
        {
            return new Label { Text = text, Location = new Point(x, y + 3), AutoSize = true };
        }

        public static Button Command(string name, string text, int x, int y, Action action)
        {
            var button = new Button { Name = name, Text = text, Location = new Point(x, y), Size = new Size(text.Length > 8 ? 150 : 72, 23) };
            button.Click += (s, e) => action();
            return button;
        }
    }
}
