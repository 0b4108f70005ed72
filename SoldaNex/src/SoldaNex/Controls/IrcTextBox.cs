/*
 * TextBox subclass that adds no members beyond an empty constructor.
 */
using System.Windows.Forms;
using System.Security.Permissions;


namespace SoldaNex.Controls
{
     class IrcTextBox : TextBox
     {
         public IrcTextBox()
         {
         }
    }
}
