/*
 * Serializable server entry holding a display name, host and port under a random ServerID.
 * XmlSerializer builds it through the parameterless constructor, which also draws an ID. A
 * ServerID element in the XML then overwrites that ID. ToString shows the display name.
 */
using System;
using System.Diagnostics.Contracts;

namespace SoldaNex.Library
{
    [Serializable()]
    public class ServerItem
    {
        public string ServerHost;
        public Guid ServerID;
        public string ServerName;
        public int ServerPort;

        public ServerItem()
        {
            this.ServerID = System.Guid.NewGuid();
        }

        public ServerItem(string _ServerName, string _ServerHost, int _ServerPort)
        {
            this.ServerName = _ServerName;
            this.ServerHost = _ServerHost;
            this.ServerPort = _ServerPort;
            this.ServerID = System.Guid.NewGuid();
        }

        override public string ToString()
        {
            return this.ServerName;
        }
    }
}
