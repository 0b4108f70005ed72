using System.Diagnostics.Contracts;

namespace SoldaNex.Library
{
    internal class ChannelListItem
    {
        // Conctant length
        private const int maxChannelNameLength = 64;

        private string channelField;
        private string nbUsersField;
        private string topicField;

        public ChannelListItem(string _ch, string _nb, string _to)
        {
            this.channelField = _ch;
            this.nbUsersField = _nb;
            this.topicField = _to;
        }

        public string Channel
        {
            get { return this.channelField; }
        }

        /// <summary>
        /// Pads or cuts the channel name to exactly 64 characters so the columns line up. "#soldanex"
        /// gets 60 trailing spaces, and a 70-character name loses its last 6.
        /// </summary>
        public override string ToString()
        {
            string cname;
            if (this.channelField.Length > maxChannelNameLength)
            {
                cname = this.channelField.Substring(0, maxChannelNameLength);
            }
            else
            {
                cname = this.channelField;
                int cLength = channelField.Length;
                for (int c = cLength; c < maxChannelNameLength; c++)
                    cname += " ";
            }
            return cname + "\t" + this.nbUsersField + "\t" + this.topicField;
        }

    }
}
