/*
 * Holds display settings for a channel window, and bundles each child window with its toolbar
 * button, type string and arguments. ChannelStyle keeps nick and timestamp delimiters, two display
 * flags and two integer colours in public fields that callers can change at any time.
 * ChildDescriptor fixes its four parts when it is built and exposes them read-only, while its user
 * list is set separately.
 */
using System;
using System.Windows.Forms;

namespace SoldaNex
{
    public class ChannelStyle
    {
        /// <summary>
        /// The delimiters here embed control-character sequences next to the bracket characters.
        /// BgColor is not assigned, so it keeps the field default of zero.
        /// </summary>
        public ChannelStyle()
        {
            nicklimitbeg = "\x03" + "6>\x03" + "15";
            nicklimitend = "\x03" + "6<\x03" + "17";
            timelimitbeg = "\x03" + "7(\x03" + "17";
            timelimitend = "\x03" + "7)\x03" + "17";
            timesep = "";
            disptime = true;
            handlemirccolors = true;
            FoColor = 0;
        }

        public ChannelStyle(String _nblimit, String _nelimit, String _tblimit,
            String _telimit, String _tseparator, Boolean _dtime, Boolean _hmirccolors,
            Boolean _generic, Int32 _bgcolor, Int32 _focolor)
        {
            // When _generic is true, the delimiter, separator and flag arguments are ignored.
            // Plain brackets, a ":" separator and colour handling turned off are used instead.
            if (!_generic)
            {
                nicklimitbeg = _nblimit;
                nicklimitend = _nelimit;
                timelimitbeg = _tblimit;
                timelimitend = _telimit;
                timesep = _tseparator;
                disptime = _dtime;
                handlemirccolors = _hmirccolors;
            }
            else
            {
                nicklimitbeg = ">";
                nicklimitend = "<";
                timelimitbeg = "(";
                timelimitend = ")";
                timesep = ":";
                disptime = true;
                handlemirccolors = false;
            }
            // Both branches take the colours from the arguments.
            BgColor = _bgcolor;
            FoColor = _focolor;
        }

        public String nicklimitbeg;
        public String nicklimitend;
        public String timelimitbeg;
        public String timelimitend;
        public String timesep;
        public Boolean disptime;
        public Boolean handlemirccolors;
        public Int32 BgColor;
        public Int32 FoColor;
    };

    public abstract class ChildArguments
    {
        private string type;
        public override string ToString() { return type; }
    };

    public class ChildDescriptor
    {
        private System.Windows.Forms.Form windowField;
        private System.Windows.Forms.ToolStripItem buttonField;
        private System.String typeField;
        private ChildArguments argumentField;
        /// <summary>
        /// The constructor does not set this, so it stays null until a caller assigns a list.
        /// </summary>
        public System.Collections.Generic.List<SoldaNex.Library.IrcUser> userlistField;

        /// <summary>
        /// The properties below have no setters, so a descriptor's window, button, type and
        /// arguments cannot be replaced after construction.
        /// </summary>
        public ChildDescriptor(System.Windows.Forms.Form _window,
                                System.Windows.Forms.ToolStripItem _button,
                                System.String _type,
                                ChildArguments _arguments)
        {
            windowField = _window;
            buttonField = _button;
            typeField = _type;
            argumentField = _arguments;
        }

        public System.Windows.Forms.Form Window
        {
            get { return this.windowField; }
        }
        public System.Windows.Forms.ToolStripItem Button
        {
            get { return this.buttonField; }
        }
        public System.String Type
        {
            get { return this.typeField; }
        }
        public ChildArguments Arguments
        {
            get { return this.argumentField; }
        }
    };
}
