using System.Text;

namespace System.IO
{
    public static class FileStreamTools
    {
        /// <summary>
        /// Reads from the stream's current position into a buffer sized to the whole stream.
        /// </summary>
        public static string Read(this Stream fs, int offset, int count, Encoding FileEncoding)
        {
            byte[] AllBytes = new byte[fs.Length];
            fs.Read(AllBytes, offset, count);
            return Encoding.UTF8.GetString(AllBytes);
        }
    }
}
