/*
 * Shows IRC lines in a RichTextBox by keeping the whole document as one RTF string and rebuilding
 * the control from it for every added line. AddRTF escapes the raw text and turns IRC colour codes
 * (0x03) and bold toggles (0x02) into RTF control words. It then hands the result to
 * ircRichAddRtfSync, directly or through BeginInvoke when called off the creating thread.
 * ircRichAddRtfSync splices the line in before the final brace, trims old text and reassigns Rtf.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
namespace SoldaNex.Controls
{
    public class IrcRichTextBox : RichTextBox
    {
        [Browsable(true),
        Category("IRC Extended Properties")]
        public bool MircColors;
        const int WM_VSCROLL = 277; // Vertical scroll
        const int SB_BOTTOM = 7; // Scroll to bottom
        [DllImport("User32.dll")]
        public static extern Int32 SendMessage(IntPtr hWnd, Int32 Msg, Int32 wParam, Int32 lParam);
        [Browsable(true),
        Category("IRC Extended Properties")]
        public bool DispTime;
        public IrcRichTextBox()
        {
            // The buffer starts as the RTF header plus one more paragraph and a closing brace, so
            // the first append has a complete document to reopen.
            exRtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0\fswiss\fcharset0 Microsoft Arial;}}{\colortbl ;\red0\green0\blue0;\red22\green26\blue110;\red50\green115\blue32;\red230\green0\blue0;\red74\green39\blue11;\red99\green21\blue121;\red241\green114\blue27;\red255\green255\blue0;\red70\green237\blue11;\red8\green108\blue97;\red91\green247\blue253;\red13\green23\blue120;\red255\green0\blue210;\red96\green96\blue96;\red200\green200\blue200;\red255\green255\blue255;\red206\green175\blue101;}\viewkind4\uc1\pard\cf17\lang1036\f0\fs18\par\par" + "\r\n}");
            MainThreadId = Thread.CurrentThread.ManagedThreadId;
        }
        
        public void SetCaretToEnd()
        {
        }

        private int LineCount;
        private int MainThreadId;
        delegate void SyncAddRtfHandler(StringBuilder exRtf);
        const string RTF_HEADER = @"{\rtf1\ansi\deff0{\fonttbl{\f0\fswiss\fcharset0 Microsoft Arial;}}{\colortbl ;\red0\green0\blue0;\red22\green26\blue110;\red50\green115\blue32;\red230\green0\blue0;\red74\green39\blue11;\red99\green21\blue121;\red241\green114\blue27;\red255\green255\blue0;\red70\green237\blue11;\red8\green108\blue97;\red91\green247\blue253;\red13\green23\blue120;\red255\green0\blue210;\red96\green96\blue96;\red200\green200\blue200;\red255\green255\blue255;\red206\green175\blue101;}\viewkind4\uc1\pard\cf17\lang1036\f0\fs18\par";
        const string RTF_EOD = "}";
        const string RTF_CRLF = @"\par" + "\r\n";
        StringBuilder exRtf;
        public void AddRTF(object _in)
        {
            // LineCount counts every call from any thread, and is read later only to delay the
            // first cross-thread lines.
            lock (this) { LineCount++; }
            string rawIncString = (string)_in;
            StringBuilder sb = new StringBuilder(rawIncString);
            // Backslashes are escaped before braces, because the other order would double the
            // backslashes just put in front of braces.
            sb = sb.Replace("\\", "\\\\");
            sb = sb.Replace("{", "\\{");
            sb = sb.Replace("}", "\\}");
            // This suffix sets bold, highlight and colour back to the header's defaults. It is
            // added before parsing, so a code at the very end still has characters after it.
            sb = sb.Append(@"\b0\highlight0\cf17 ");

            // handle iRC color codes as many as necessary
                while (sb.ToString().Contains((char)0x03))
                {
                    // Each pass rewrites the first 0x03 code only, so a later code that starts
                    // with the same digits keeps its own.
                    int idx = sb.ToString().IndexOf((char)0x03);
                    bool stopped = false;
                    int idxa = idx + 1;
                    string background = string.Empty;
                    string foreground = string.Empty;
                    string dpsRep;

                    // get back, fore, or both colors
                    if (idxa + 1 < sb.Length)
                    {
                        if (idxa + 2 < sb.Length)
                        {
                            if (idxa + 3 < sb.Length)
                            {
                                while (!stopped)
                                {
                                    // At most two digits are taken for the foreground: once idxa
                                    // passes idx + 2, the scan stops at the third character after
                                    // the 0x03.
                                    if (IsNumeric(sb[idxa].ToString()) && idxa <= idx + 2)
                                    {
                                        stopped = false;
                                        idxa++;
                                    }
                                    else
                                    {
                                        // After a comma every following digit is background, e.g.
                                        // 0x03 then "04,02" gives foreground "04" and background
                                        // "02".
                                        if (sb[idxa].ToString() == ",")
                                        {
                                            int o = idxa;
                                            foreground = sb.ToString().Substring(idx + 1, o - idx - 1);
                                            idxa++;
                                            while (IsNumeric(sb[idxa].ToString()))
                                            {
                                                idxa++;
                                            }
                                            int l = idxa;

                                            background = sb.ToString().Substring(o + 1, l - o - 1);
                                            stopped = true;
                                        }
                                        else
                                        {
                                            // Without a comma the code ends at the first
                                            // non-digit, e.g. 0x03 then "4hi" gives foreground
                                            // "4".
                                            int o = idxa;
                                            foreground = sb.ToString().Substring(idx + 1, o - idx - 1);
                                            stopped = true;
                                        }
                                    }
                                }
                            }
                        }
                        
                    }
                    int color;
                    int.TryParse(foreground, out color);
                    if (background != string.Empty)
                    {
                        int bcol;
                        int.TryParse(background, out bcol);

                        // Only the range starting at idx is replaced: "04,02" becomes
                        // \f1\highlight2 \cf4, with the numbers used directly as colour table
                        // indexes.
                        dpsRep = (char)0x03 + foreground + "," + background;
                        sb.Replace(dpsRep, @"\f1\highlight" + bcol.ToString() + @" \cf" + color.ToString() + @" ", idx, dpsRep.Length);
                    }
                    else
                    {
                        dpsRep = (char)0x03 + foreground;
                        sb.Replace(dpsRep, @"\cf" + color.ToString() + @" ", idx, dpsRep.Length);
                    }
                }

                // cbi counts bold codes from 1, so odd ones switch bold on and even ones off; an
                // unpaired code lasts until the trailing \b0.
                int cbi = 1;
                // replace bold codes
                while (sb.ToString().Contains((char)0x02))
                {
                    int pos = sb.ToString().IndexOf((char)0x02);
                    if (cbi % 2 == 0 && cbi > 0)
                    {
                        sb.Replace("\u0002", @"\b0 ", pos, 1);
                    }
                    else
                    {
                        sb.Replace("\u0002", @"\b ", pos, 1);
                    }
                    cbi++;
                }

            if (Thread.CurrentThread.ManagedThreadId != MainThreadId)
            {
                if (LineCount > 2)
                {
                    BeginInvoke(new SyncAddRtfHandler(ircRichAddRtfSync), new object[] { sb });
                }
                else
                {
                    // While LineCount is at most 2, a cross-thread call blocks its calling thread
                    // for 250 ms on an event never set, then queues the line.
                    using (ManualResetEvent delayEvent = new ManualResetEvent(false))
                        delayEvent.WaitOne(250, false);
                    BeginInvoke(new SyncAddRtfHandler(ircRichAddRtfSync), new object[] { sb });

                }
            }
            else
            {
                ircRichAddRtfSync(sb);
            }
        }
        private void ircRichAddRtfSync(object _in)
        {
            StringBuilder exRtfIn = (StringBuilder)_in;
            // Trailing spaces, CR and LF are trimmed, then every trailing brace, so the new line
            // lands inside the document group.
            while (exRtf.ToString().EndsWith(" ") || exRtf.ToString().EndsWith("\r") || exRtf.ToString().EndsWith("\n"))
            {
                exRtf = exRtf.Remove(exRtf.Length - 1, 1);
            }
            while (exRtf.ToString().EndsWith("}"))
            {
                exRtf = exRtf.Remove(exRtf.Length - 1, 1);
            }
            exRtfIn.Append(RTF_CRLF);
            exRtfIn.Append(RTF_EOD);
            exRtf.Append(exRtfIn.ToString());
            // Past 32600 characters the text up to the first line end after 15000 is dropped and
            // the header is put back in front.
            if (exRtf.Length > 32600)
            {
                // Cutting just after a \par line end keeps whole lines; the header lay in the
                // dropped part, hence its reinsertion.
                exRtf = exRtf.Remove(0, exRtf.ToString().IndexOf(RTF_CRLF, 15000) + RTF_CRLF.Length);
                exRtf.Insert(0, RTF_HEADER);
            }
            // The whole document is reassigned each time, then the caret is moved past the end and
            // scrolled to, so the latest line is shown.
            this.Rtf = exRtf.ToString();
            this.SelectionProtected = true;
            this.SelectionStart = this.Text.Length + 1;
            this.SelectionProtected = true;
            this.ScrollToCaret();

        }



        /// <summary>
        /// Return true if the string passed is a number
        /// </summary>
        /// <param name="s">The string to test</param>
        private Boolean IsNumeric(string s)
        {
            // Any parse exception means false; for the single characters passed in AddRTF this is
            // true only for a digit.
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

    }

}
