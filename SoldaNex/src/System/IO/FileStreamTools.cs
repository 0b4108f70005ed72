using System.Text;

namespace System.IO
{
    public static class FileStreamTools
    {
        /// <summary>
        /// Reads from the start of the stream into a buffer sized to the whole stream.
        /// </summary>
        public static string Read(this Stream fs, int offset, int count, Encoding FileEncoding)
        {
            byte[] AllBytes = new byte[fs.Length];
            fs.Position = 0;
            fs.Read(AllBytes, offset, count);
            return FileEncoding.GetString(AllBytes);
        }
    }
}
