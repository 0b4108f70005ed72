/*
 * Reports whether a text box is scrolled to its end, and moves its caret there.
 */
using System.Windows.Forms;

namespace SoldaNex.Library.SoldanexControls
{
    public interface IIRCTextBox
    {
        bool ScrollIsAtEnd();

        void SetCaretToEnd();
    }
}
