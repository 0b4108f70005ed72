/*
 * Serializable pair of a file path and an on/off flag; the parameterless constructor gives an
 * empty path and an inactive flag.
 */
namespace SoldaNex.Library
{
    [System.Serializable()]
    public class AliasFileDesc
    {
        public bool Active;
        public string FilePath;

        public AliasFileDesc(string fp, bool activ)
        {
            this.FilePath = fp;
            this.Active = activ;
        }
        public AliasFileDesc()
        {
            this.FilePath = string.Empty;
            this.Active = false;
        }
    }
}
