/*
 * A menu item holding a script's content and full path.
 */
using System;
using System.Windows.Forms;

namespace SoldaNex.Controls
{
    class ToolStripScriptItem: ToolStripMenuItem
    {
        public String SimpleFileName
        {
            get
            {
                // Example: C:\s\a.txt yields a.txt, and a path without backslashes comes back
                // unchanged.
                String[] dirbout = FullPath.Split("\\".ToCharArray());
                return dirbout[dirbout.Length - 1];
            }
        }
        public string ScriptContent;
        public string FullPath;
    }
}
