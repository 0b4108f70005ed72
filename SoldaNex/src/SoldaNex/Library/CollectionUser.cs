/*
 * Non-generic CollectionBase list whose AddUser appends an IrcUser to the inner list.
 */
using System.Collections;

namespace SoldaNex.Library
{
    public class CollectionUser : CollectionBase
    {
        public void AddUser(IrcUser u)
        {
            this.List.Add(u);
        }
    }
}
