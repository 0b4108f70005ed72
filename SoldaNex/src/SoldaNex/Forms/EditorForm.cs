/*
 * A two-tab dialog. The first tab manages a list of alias files: add, remove, mark active, and
 * edit a file's text, which is saved only after AliasParser accepts it. The second tab picks the
 * main window's background colour, image and image layout. The file list box and FileList are kept
 * index-aligned, so every add, remove and check change updates both. Appearance choices are raised
 * as events as soon as they are made, not when the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SoldaNex.Library;
using SoldaNex.Library.mircLib;
using static SoldaNex.Forms.DialogControls;

namespace SoldaNex.Forms
{
    /// <summary>
    /// The alias files (added, removed, made active or not, edited with a syntax check) and the
    /// main window's background colour, image and image layout.
    /// </summary>
    public class EditorForm : Form
    {
        /// <summary>
        /// These handlers run on each selection, so the main window can change while the dialog is
        /// still open.
        /// </summary>
        public delegate void MainBackColorChangedHandler(object sender, Color color);
        public delegate void MainBackImageChangedHandler(object sender, string filePath);
        public delegate void MainImgModeChangedHandler(object sender, ImageLayout layout);

        public event MainBackColorChangedHandler OnMainBackColorChanged;
        public event MainBackImageChangedHandler OnMainBackImageChanged;
        public event MainImgModeChangedHandler OnMainImgModeChanged;

        private readonly CheckedListBox _files = new CheckedListBox { Name = "Files", Location = new Point(8, 8), Size = new Size(380, 94) };
        private readonly TextBox _newPath = new TextBox { Name = "NewPath", Location = new Point(8, 108), Width = 220 };
        private readonly TextBox _aliasText = new TextBox { Name = "AliasText", Location = new Point(8, 140), Size = new Size(380, 128), Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false };
        private readonly Label _status = new Label { Name = "Status", Location = new Point(90, 278), Size = new Size(298, 23) };
        private readonly ComboBox _colors = new ComboBox { Name = "BackColor", Location = new Point(110, 12), Width = 160, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox _imagePath = new TextBox { Name = "ImagePath", Location = new Point(110, 44), Width = 190 };
        private readonly ComboBox _layouts = new ComboBox { Name = "ImageLayout", Location = new Point(110, 76), Width = 160, DropDownStyle = ComboBoxStyle.DropDownList };

        public EditorForm(List<AliasFileDesc> files)
        {
            // A new list, so adding or removing here leaves the caller's list unchanged; callers
            // read the result from FileList.
            FileList = new List<AliasFileDesc>(files);
            Text = "Aliases and appearance";
            ClientSize = new Size(408, 380);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;

            foreach (AliasFileDesc file in FileList)
                _files.Items.Add(file.FilePath, file.Active);
            // ItemCheck fires before the box changes state, so NewValue is the state being set.
            _files.ItemCheck += (s, e) => FileList[e.Index].Active = e.NewValue == CheckState.Checked;
            _files.SelectedIndexChanged += (s, e) => LoadSelected();

            var aliases = new TabPage("Aliases");
            aliases.Controls.AddRange(new Control[]
            {
                _files, _newPath,
                Command("Add", "Add", 236, 107, AddFile),
                Command("Remove", "Remove", 316, 107, RemoveFile),
                _aliasText,
                Command("Save", "Save", 8, 274, SaveSelected),
                _status
            });

            _colors.Items.AddRange(Enum.GetNames(typeof(KnownColor)));
            // The items are KnownColor names, so Color.FromName resolves each of them.
            _colors.SelectedIndexChanged += (s, e) => OnMainBackColorChanged?.Invoke(this, Color.FromName((string)_colors.SelectedItem));
            _layouts.Items.AddRange(Enum.GetNames(typeof(ImageLayout)));
            _layouts.SelectedIndexChanged += (s, e) => OnMainImgModeChanged?.Invoke(this, (ImageLayout)Enum.Parse(typeof(ImageLayout), (string)_layouts.SelectedItem));
            var appearance = new TabPage("Appearance");
            appearance.Controls.AddRange(new Control[]
            {
                Caption("Background colour", 12), _colors,
                Caption("Background image", 44), _imagePath,
                Command("SetImage", "Set", 308, 43, () => OnMainBackImageChanged?.Invoke(this, _imagePath.Text)),
                Caption("Image layout", 76), _layouts
            });

            var tabs = new TabControl { Location = new Point(4, 4), Size = new Size(400, 340) };
            tabs.TabPages.Add(aliases);
            tabs.TabPages.Add(appearance);
            var close = new Button { Text = "Close", DialogResult = DialogResult.OK, Location = new Point(328, 350) };
            Controls.AddRange(new Control[] { tabs, close });
            // Makes Esc close the dialog with DialogResult.OK, like the Close button.
            CancelButton = close;
        }

        public List<AliasFileDesc> FileList { get; }

        private void AddFile()
        {
            string path = _newPath.Text.Trim();
            // A blank path or one already listed is ignored.
            if (path == string.Empty || FileList.Any(f => f.FilePath == path)) return;
            // New files start inactive, matching the unchecked list item added next.
            FileList.Add(new AliasFileDesc(path, false));
            _files.Items.Add(path, false);
            // Selecting the new item runs LoadSelected, which shows the file's text or an empty
            // box if the file does not exist yet.
            _files.SelectedIndex = _files.Items.Count - 1;
            _newPath.Clear();
        }

        private void RemoveFile()
        {
            int index = _files.SelectedIndex;
            if (index < 0) return;
            // The same index is removed from both lists to keep them aligned.
            FileList.RemoveAt(index);
            _files.Items.RemoveAt(index);
            _aliasText.Clear();
        }

        private void LoadSelected()
        {
            int index = _files.SelectedIndex;
            // A missing file shows as empty, so Save can create it.
            _aliasText.Text = index >= 0 && File.Exists(FileList[index].FilePath) ? File.ReadAllText(FileList[index].FilePath) : string.Empty;
            _status.Text = string.Empty;
        }

        /// <summary>
        /// Saves the selected file's aliases once AliasParser accepts them; a syntax error is shown
        /// instead.
        /// </summary>
        private void SaveSelected()
        {
            int index = _files.SelectedIndex;
            if (index < 0) return;
            var parser = new AliasParser();
            parser.SetText(_aliasText.Text);
            try
            {
                // Only the Dictionnary read is inside the try, so a SyntaxEception is caught only
                // when it is thrown there.
                _status.Text = parser.Dictionnary.Count + " aliases saved.";
            }
            catch (SyntaxEception ex)
            {
                _status.Text = ex.Message;
                // Returning here leaves the file on disk unchanged.
                return;
            }
            // The text is written as typed, not as parsed, and the status line already shows the
            // alias count.
            File.WriteAllText(FileList[index].FilePath, _aliasText.Text);
        }
    }
}
