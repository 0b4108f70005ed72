/*
 * Holds one channel's state: mode flags, key, user limit, the user, operator and voiced lists, a
 * ban list, a topic and whether the local user is an operator.
 */
using System;
using System.Collections.Generic;

namespace SoldaNex
{
    public class ChannelChildArguments : ChildArguments
    {
        public bool modeOnlySetTopic;
        public bool modeSecret;
        public bool modeInvite;
        public bool modeModerated;
        public string Key;
        public int UserLimit;
        public bool modeExternalMsg;
        public bool modePrivate;
        public string[] users;
        public string[] opers;
        public string[] voiced;
        public bool ImOp;
        public List<string> BanList;

        private string nameField;
        public ChannelChildArguments(string _nom)
        {
            this.nameField = _nom;
        }
        /// <summary>
        /// Lowercased on every read, so names differing only in case compare equal; a null name
        /// given to the constructor makes this throw.
        /// </summary>
        public string Name { get { return nameField.ToLower(); } }

        private string topicField;
        public string Topic
        {
            get { return topicField; }
            set { topicField = value; }
        }



    }
}
