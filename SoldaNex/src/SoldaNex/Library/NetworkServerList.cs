/*
 * Serializable named group of ServerItem entries. Each new instance draws a random NetworkID and
 * starts with an empty server list. ToString shows the network name, which is null until set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

namespace SoldaNex.Library
{
    [Serializable()]
    public class NetworkServerList
    {
        public Guid NetworkID;
        public string NetworkName;
        public List<ServerItem> ServerList;

        public NetworkServerList()
        {
            this.NetworkID = Guid.NewGuid();
            this.ServerList = new List<ServerItem>();
        }

        override public string ToString()
        {
            return this.NetworkName;
        }
    }
}
