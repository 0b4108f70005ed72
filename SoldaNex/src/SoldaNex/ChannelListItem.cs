/*
 * Holds one channel-list entry (name, user count, topic) and formats it as a tab-separated line
 * with the name fixed at 64 characters.
 */
namespace SoldaNex
{
    class ChannelListItem
    {
        const int maxChannelNameLength = 64;
        string channelField;
        string nbUsersField;
        string topicField;
        public ChannelListItem(string _ch, string _nb, string _to)
        {
            channelField = _ch;
            nbUsersField = _nb;
            topicField = _to;
        }

        public override string ToString()
        {
            string chconf;
            // Longer names are cut to 64 characters and shorter ones padded with spaces, so a
            // 5-character name gains 59 spaces.
            if (channelField.Length > maxChannelNameLength)
            {
                chconf = channelField.Substring(0, maxChannelNameLength);
            }
            else
            {
                chconf = channelField;
                int tmplen = channelField.Length;
                for (int i = tmplen; i < maxChannelNameLength; i++ )
                {
                    chconf += " ";
                }
            }
            return chconf + "\t" + nbUsersField + "\t" + topicField;
        }

        public string Channel
        {
            get { return channelField; }
        }

    }
}
