/*
 * Wraps one file path in a FileStream that Open creates if missing and then locks, decoding text
 * through TextEncoding, which is UTF-8 by default. ReadAll, Lines and the indexer read from the
 * open stream and give empty text unless Open succeeded first, while OverWrite replaces the
 * stream's content. Bytes and TextContent only touch the in-memory buffer and never the file.
 * Close or Dispose ends the stream.
 */
using System;
using System.IO;
using System.Text;

namespace System.IO
{
    public enum FileState
    {
        Open,
        Closed,
        InUses
    }
    public enum FileOperationMode
    {
        Synchronous,
        Asynchronous
    }
    class TextFile:IDisposable
    {
        /// <summary>
        /// Starts Closed; Open moves it to Open, Close moves it back, and ReadAll checks it.
        /// </summary>
        FileState streamState = FileState.Closed;
        public byte[] Bytes
        {
            get { return byteField; }
            set { byteField = value; }
        }

        public string TextContent
        {
            get
            {
                return TextEncoding.GetString(byteField);
            }
            set
            {
                byteField = TextEncoding.GetBytes(value);
            }
        }

        public string FilePath
        {
            get { return filepathField; }
            set { filepathField = value; }
        }
        public string[] Lines
        {
            get
            {
                string Linestr = this.ReadAll(FileOperationMode.Synchronous);
                // CR LF and a bare LF both end a line, so "a\r\nb" gives two entries.
                string[] fLines = Linestr.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
                return fLines;
            }
        }
        /// <summary>
        /// Each access reads and splits the whole file again, so repeated indexing repeats the
        /// read.
        /// </summary>
        public string this[int index]
        {
            get
            {
                return Lines[index];
            }
        }
        public Encoding TextEncoding = Encoding.UTF8;
        private string filepathField;
        FileStream fs;
        private byte[] byteField;
        public TextFile(string _FilePath)
        {
            if (_FilePath != string.Empty)
            {
                FilePath = _FilePath;
            }
            else
            {
                throw new ArgumentException("Filepath cannot be null");
            }
        }
        public bool Open()
        {
            try
            {
                // OpenOrCreate makes an empty file when none exists; the lock covers the length at
                // opening time, and any failure returns false.
                fs = new FileStream(filepathField, FileMode.OpenOrCreate);
                fs.Lock(0, fs.Length);
                streamState = FileState.Open;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        public void Close()
        {
            fs.Close();
            streamState = FileState.Closed;
        }
        /// <summary>
        /// Only an open stream read synchronously yields text; every other state or mode falls
        /// through to the empty string.
        /// </summary>
        public string ReadAll(FileOperationMode Mode)
        {
            switch (streamState)
            {
                case FileState.Open:
                    switch (Mode)
                    {
                        case FileOperationMode.Synchronous:
                            return fs.Read(0, (int)fs.Length, TextEncoding);
                        case FileOperationMode.Asynchronous:
                            break;
                        default:
                            break;
                    }
                    break;
                case FileState.Closed:
                    break;
                case FileState.InUses:
                    break;
                default:
                    break;
            }
            return string.Empty;
        }
        public void Dispose()
        {
            // The null check lets Dispose run when no stream was ever created.
            this.fs?.Close();
        }
        internal void OverWrite(string p)
        {
            byte[] Bytes = TextEncoding.GetBytes(p);
            // Empties the file first, so the text replaces the whole content wherever a read left
            // the position.
            fs.SetLength(0);
            fs.Write(Bytes, 0, Bytes.Length);
        }
    }
}
