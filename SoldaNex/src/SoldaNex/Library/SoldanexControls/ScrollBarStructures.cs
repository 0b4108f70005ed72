/*
 * Mirrors Win32 scroll bar definitions: which bar to address, which SCROLLINFO fields are valid,
 * and the SCROLLINFO structure itself.
 */
using System.Windows.Forms;

namespace SoldaNex.Library.SoldanexControls
{
    #region Structures "externes"

    internal enum ScrollBarDirection
    {
        SB_HORZ = 0,
        SB_VERT = 1,
        SB_CTL = 2,
        SB_BOTH = 3

    }

    internal enum ScrollInfoMask
    {
        SIF_RANGE = 0x1,
        SIF_PAGE = 0x2,
        SIF_POS = 0x4,
        SIF_DISABLENOSCROLL = 0x8,
        SIF_TRACKPOS = 0x10,
        /// <summary>
        /// The flags combine by addition, 0x1 + 0x2 + 0x4 + 0x10 = 0x17, and leave out
        /// SIF_DISABLENOSCROLL.
        /// </summary>
        SIF_ALL = SIF_RANGE + SIF_PAGE + SIF_POS + SIF_TRACKPOS
    }

    public struct SCROLLINFO
    {
        /// <summary>
        /// Set this to the struct's size: 28 bytes, for seven 4-byte fields.
        /// </summary>
        public uint cbSize;
        public uint fMask;
        public int nMin;
        public int nMax;
        public uint nPage;
        public int nPos;
        public int nTrackPos;
    }
    #endregion

}
