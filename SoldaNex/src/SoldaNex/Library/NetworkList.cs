using System.Collections.Generic;

namespace SoldaNex.Library
{
    /// <summary>
    /// The networks of ServersList.xml, as ServerFactory reads and writes them.
    /// </summary>
    public class NetworkList
    {
        public List<NetworkServerList> Items = new List<NetworkServerList>();
    }
}
