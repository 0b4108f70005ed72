/*
 * Holds a channel name plus public fields for the topic, key, user limit, mode flags, ban list and
 * nick arrays. Only Name does any work on read.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;


namespace SoldaNex.Library
{
    public class ChannelChildArguments : ChildArguments
    {
        private string nameField;

        public List<string> BanList;
        public bool ImOp;
        public string Key;
        public bool modeExternalMsg;
        public bool modeInvite;
        public bool modeModerated;
        public bool modeOnlySetTopic;
        public bool modePrivate;
        public bool modeSecret;
        public string[] opers;
        private string topicField;
        public int UserLimit;
        public string[] users;
        public string[] voiced;

        public ChannelChildArguments(string _nom)
        {
            this.nameField = _nom;
        }

        public string Name
        {
            // The name is lower-cased on every read while the stored text keeps its case, so
            // "#SoldaNex" comes back as "#soldanex". A null name throws here, not in the
            // constructor.
            get { return this.nameField.ToLower(); }
        }

        public string Topic
        {
            get { return this.topicField; }
            set { this.topicField = value; }
        }
    }
}
