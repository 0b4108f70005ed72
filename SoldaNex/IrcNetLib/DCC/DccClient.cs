/*
 * Receives a file offered over DCC: the constructor parses the offer's strings, and StartReceive
 * connects to the sender and writes into the Received folder. Each block that arrives is written
 * to disk, acknowledged with the running byte count and reported through OnProgress. The transfer
 * ends with OnFinished, or with OnError for parse, socket, file-access and short-transfer
 * failures. All events go through EventRaiser, so they reach the creator's synchronization
 * context.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace IrcNetLib.DCC
{
    public class EventProgressArgs : EventArgs
    {
        /// <summary>0 to 100.</summary>
        public readonly int Percent;
        /// <summary>KB/s since the transfer started.</summary>
        public readonly long BytePerSec;

        public EventProgressArgs(int percent, long bytePerSec)
        {
            Percent = percent;
            BytePerSec = bytePerSec;
        }
    }

    /// <summary>
    /// Receives one DCC SEND offer into the Received folder under the user's application-data
    /// folder, acknowledging the byte count received after each block as DCC asks.
    /// </summary>
    public class DccClient
    {
        private readonly EventRaiser _raiser = new EventRaiser();
        private readonly string _fileName;
        private readonly string _address;
        private readonly int _port;
        private readonly long _size;

        public event EventHandler<EventArgs> OnStartReceive;
        public event EventHandler<EventProgressArgs> OnProgress;
        public event EventHandler<EventArgs> OnFileExists;
        public event EventHandler<EventArgs> OnError;
        public event EventHandler<EventArgs> OnFinished;

        /// <param name="address">The sender's IPv4 address as DCC gives it, one decimal number.</param>
        public DccClient(string fileName, string address, string port, string size)
        {
            // Quotes are stripped and Path.GetFileName drops any directory part, so the file is
            // created directly in ReceivedFolder.
            _fileName = Path.GetFileName(fileName.Trim('"'));
            _address = address;
            // A port or size that does not parse is left at 0; size 0 makes Receive read until the
            // sender closes.
            int.TryParse(port, out _port);
            long.TryParse(size, out _size);
        }

        public static string ReceivedFolder =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Received");

        public void StartReceive()
        {
            try
            {
                uint ip = uint.Parse(_address);
                // The decimal address is split big-endian into four octets, e.g. 3232235777
                // (0xC0A80101) gives 192.168.1.1.
                var endPoint = new IPEndPoint(new IPAddress(new[] { (byte)(ip >> 24), (byte)(ip >> 16), (byte)(ip >> 8), (byte)ip }), _port);
                Directory.CreateDirectory(ReceivedFolder);
                string path = Path.Combine(ReceivedFolder, _fileName);
                // This is only a notice; File.Create below replaces the existing file.
                if (File.Exists(path)) _raiser.Raise(this, OnFileExists, EventArgs.Empty);
                using (var tcp = new TcpClient())
                {
                    tcp.Connect(endPoint);
                    _raiser.Raise(this, OnStartReceive, EventArgs.Empty);
                    using (NetworkStream net = tcp.GetStream())
                    using (FileStream file = File.Create(path))
                        Receive(net, file);
                }
                _raiser.Raise(this, OnFinished, EventArgs.Empty);
            }
            catch (Exception ex) when (ex is IOException || ex is SocketException || ex is FormatException || ex is OverflowException || ex is UnauthorizedAccessException)
            {
                _raiser.Raise(this, OnError, EventArgs.Empty);
            }
        }

        private void Receive(NetworkStream net, FileStream file)
        {
            var buffer = new byte[8192];
            var clock = Stopwatch.StartNew();
            long received = 0;
            int read;
            // The size test comes first, so once a known size is reached no further Read is
            // issued.
            while ((_size == 0 || received < _size) && (read = net.Read(buffer, 0, buffer.Length)) > 0)
            {
                file.Write(buffer, 0, read);
                received += read;
                // The acknowledgement is the total so far as a 32-bit big-endian number, e.g.
                // 10000 bytes gives 00 00 27 10. Past 4 GiB the cast wraps.
                uint ack = (uint)received;
                net.Write(new[] { (byte)(ack >> 24), (byte)(ack >> 16), (byte)(ack >> 8), (byte)ack }, 0, 4);
                // For example, 4096 of 16384 bytes gives 25; an unknown size reports 0.
                int percent = _size > 0 ? (int)(received * 100 / _size) : 0;
                // Math.Max keeps a near-zero elapsed time on the first block from dividing by
                // zero.
                long kbPerSec = (long)(received / 1024.0 / Math.Max(clock.Elapsed.TotalSeconds, 0.001));
                _raiser.Raise(this, OnProgress, new EventProgressArgs(percent, kbPerSec));
            }
            // With a known size, an early close throws here, and StartReceive turns it into
            // OnError instead of OnFinished.
            if (received < _size) throw new IOException("The sender closed before the whole file arrived.");
        }
    }
}
