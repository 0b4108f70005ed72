/*
 * Loads a NetworkList from an XML file once, in the constructor, and edits it in memory. Groups
 * and servers are addressed by their Guid IDs. Changes reach the file only when Save is called,
 * and Save writes the whole list. A missing or unparsable file yields an empty NetworkList, so
 * WorkingList is set once construction finishes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Xml;
using SoldaNex.Library;

namespace SoldaNex.Library
{
    internal class ServerFactory
    {
        public readonly String ServerFilePath;
        public NetworkList WorkingList;

        public ServerFactory()
        {
            this.ServerFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\ServersList.xml";
            // The file is read only here, so later changes made to it outside this instance go
            // unseen until a new ServerFactory is made.
            this.WorkingList = ReadFromFile();
        }

        public ServerFactory(String FilePath)
        {
            this.ServerFilePath = FilePath;
            this.WorkingList = ReadFromFile();
        }

        /// <summary>
        /// Returns and replaces the same reference as WorkingList, so whatever is assigned here is
        /// what Save writes.
        /// </summary>
        public NetworkList CurrentServers
        {
            get { return this.WorkingList; }
            set { this.WorkingList = value; }
        }

        public void Save()
        {
            // Overwrites the file with the current in-memory list.
            this.WriteToFile();
        }

        private void WriteToFile()
        {
            XmlSerializer writer = new XmlSerializer(typeof(NetworkList));
            XmlTextWriter textWriter = new XmlTextWriter(this.ServerFilePath, Encoding.UTF8);

            writer.Serialize(textWriter, this.WorkingList);
            textWriter.Close();
        }

        /// <summary>
        /// Malformed XML reaches here as InvalidOperationException, and a missing file as
        /// FileNotFoundException. Both cases give a fresh empty NetworkList. Assigning
        /// CurrentServers inside this method is repeated by the constructor's own assignment of the
        /// result.
        /// </summary>
        private NetworkList ReadFromFile()
        {
            XmlSerializer reader = new XmlSerializer(typeof(NetworkList));
            XmlReader textReader = null;
            try
            {
                textReader = new XmlTextReader(new FileStream(this.ServerFilePath, FileMode.Open));
                NetworkList ServersList = (NetworkList)reader.Deserialize(textReader);
                textReader.Close();
                return ServersList;
            }
            catch (InvalidOperationException)
            {
                textReader.Close();
                this.CurrentServers = new NetworkList();
                return this.CurrentServers;
            }
            catch (FileNotFoundException)
            {
                this.CurrentServers = new NetworkList();
                return this.CurrentServers;
            }
        }

        public NetworkServerList GetGroup(Guid _GroupID)
        {
            // First() throws InvalidOperationException when no group has the ID. The same applies
            // in every lookup below.
            NetworkServerList ns = this.WorkingList.Items.Where(itm => itm.NetworkID == _GroupID).First();
            return ns;
        }

        public ServerItem GetServer(Guid _ServerID, Guid _GroupID)
        {
            NetworkServerList group = this.WorkingList.Items.Where(itm => itm.NetworkID == _GroupID).First();
            ServerItem si = group.ServerList.Where(srv => srv.ServerID == _ServerID).First();
            return si;
        }
        public void AddServer(string Name, string HostName, int port, Guid GroupId)
        {
            NetworkServerList group = this.WorkingList.Items.Where(itm => itm.NetworkID == GroupId).First();
            // The new server gets a fresh ServerID in its constructor. Nothing is returned, so
            // callers find the server again through the group's list.
            group.ServerList.Add(new ServerItem(Name, HostName, port));
        }

        public void EditServer(string Name, string HostName, int Port, Guid _GroupID, Guid _ServerID)
        {
            // The server is changed in place, because the list holds a reference to this same
            // ServerItem.
            ServerItem si = this.GetServer(_ServerID, _GroupID);
            si.ServerName = Name;
            si.ServerHost = HostName;
            si.ServerPort = Port;
        }

        public void RemoveServer(Guid ServerId, Guid GroupID)
        {
            NetworkServerList group = this.WorkingList.Items.Where(itm => itm.NetworkID == GroupID).First();
            ServerItem si = group.ServerList.Where(srv => srv.ServerID == ServerId).First();
            group.ServerList.Remove(si);
        }

        public void AddGroup(string GroupName)
        {
            // The group's NetworkID comes from the NetworkServerList constructor, and duplicate
            // group names are accepted.
            NetworkServerList nsl = new NetworkServerList();
            nsl.NetworkName = GroupName;
            this.WorkingList.Items.Add(nsl);

        }

        public void RemoveGroup(Guid GroupId)
        {
            NetworkServerList group = this.WorkingList.Items.Where(itm => itm.NetworkID == GroupId).First();
            this.WorkingList.Items.Remove(group);
        }

        public delegate void CollecModHandler(ServerFactory sender);
        public event CollecModHandler OnUpdated;

    }
}
