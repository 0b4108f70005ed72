using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace IrcNetLib
{
    /// <summary>
    /// One TCP connection to an IRC server. Every event is raised on the SynchronizationContext
    /// that was current when the client was created.
    /// </summary>
    public class IrcClient
    {
        private const string Crlf = "\r\n";
        private readonly EventRaiser _raiser = new EventRaiser();
        private readonly object _writeLock = new object();
        private TcpClient _tcp;
        private NetworkStream _stream;
        private int _disconnected;

        public event EventHandler<SocketsArgs> ClientConnecting;
        public event EventHandler<ConnectedArgs> ClientConnected;
        public event EventHandler<SocketsArgs> ClientUnableConnect;
        public event EventHandler<SocketsArgs> ClientDisconnected;
        public event EventHandler<SocketsArgs> OnReceived;
        public event EventHandler<EventSendArgs> DataSend;

        public IrcClient(string hostname, int port)
        {
            Hostname = hostname;
            Port = port;
            GlobalCharset = "utf-8";
        }

        public string Hostname { get; }
        public int Port { get; }
        public bool Connected => _tcp != null && _tcp.Connected;

        /// <summary>Name of the encoding used for what is sent and received.</summary>
        public string GlobalCharset { get; set; }

        private Encoding Charset => Encoding.GetEncoding(GlobalCharset);

        public async Task Connect(string password)
        {
            _raiser.Raise(this, ClientConnecting, new SocketsArgs(string.Empty));
            try
            {
                _tcp = new TcpClient();
                await _tcp.ConnectAsync(Hostname, Port).ConfigureAwait(false);
                _stream = _tcp.GetStream();
            }
            catch (Exception ex)
            {
                _tcp.Close();
                _tcp = null;
                _raiser.Raise(this, ClientUnableConnect, new SocketsArgs(ex.Message));
                return;
            }
            _raiser.Raise(this, ClientConnected, new ConnectedArgs(password));
        }

        /// <summary>
        /// Starts reading. OnReceived gets whole lines only: a line that TCP splits is held until
        /// its CRLF arrives.
        /// </summary>
        public void ReceiveText()
        {
            Task.Run(ReadLoop);
        }

        private async Task ReadLoop()
        {
            var buffer = new byte[8192];
            var pending = new MemoryStream();
            try
            {
                int read;
                while ((read = await _stream.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false)) > 0)
                {
                    pending.Write(buffer, 0, read);
                    byte[] data = pending.ToArray();
                    int end = data.Length;
                    while (end >= 2 && !(data[end - 2] == '\r' && data[end - 1] == '\n')) end--;
                    if (end < 2) continue;
                    string text = Charset.GetString(data, 0, end);
                    pending = new MemoryStream();
                    pending.Write(data, end, data.Length - end);
                    _raiser.Raise(this, OnReceived, new SocketsArgs(text));
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException || ex is NullReferenceException)
            {
            }
            RaiseDisconnected();
        }

        /// <summary>
        /// Writes "CMD dest :msg", or "CMD msg" without a destination. RAW, TOPIC, ME and KICK
        /// arrive in the shapes MainForm builds and are turned into the lines they stand for.
        /// </summary>
        public void SendIrcCmd(string command, string destination, string message)
        {
            string line;
            string[] words = message.Trim().Split(new[] { ' ' }, command == "KICK" ? 3 : 2);
            switch (command)
            {
                case "RAW":
                    line = message.Trim();
                    break;
                case "TOPIC":
                    line = WithTrailing("TOPIC " + words[0], words.Length > 1 ? words[1] : null);
                    break;
                case "ME":
                    line = "PRIVMSG " + words[0] + " :\u0001ACTION " + (words.Length > 1 ? words[1].Trim() : string.Empty) + "\u0001";
                    break;
                case "KICK":
                    line = WithTrailing("KICK " + string.Join(" ", words, 0, Math.Min(words.Length, 2)), words.Length > 2 ? words[2] : null);
                    break;
                default:
                    line = string.IsNullOrEmpty(destination)
                        ? (command + " " + message.Trim()).TrimEnd()
                        : command + " " + destination + " :" + message;
                    break;
            }
            Write(line + Crlf);
            _raiser.Raise(this, DataSend, new EventSendArgs(command, destination, message));
        }

        private static string WithTrailing(string head, string text)
        {
            text = text?.Trim();
            return string.IsNullOrEmpty(text) ? head : head + " :" + text;
        }

        /// <summary>Sends a line as it is, adding the CRLF when it lacks one.</summary>
        public void SendRawString(string line)
        {
            Write(line.EndsWith(Crlf) ? line : line + Crlf);
        }

        private void Write(string text)
        {
            byte[] bytes = Charset.GetBytes(text);
            try
            {
                lock (_writeLock)
                    _stream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException || ex is NullReferenceException)
            {
                RaiseDisconnected();
            }
        }

        /// <summary>
        /// Raises ClientDisconnected before closing, so the caller's handler runs now and the read
        /// loop, which sees the close, raises nothing more.
        /// </summary>
        public void Disconnect()
        {
            RaiseDisconnected();
            _tcp?.Close();
        }

        private void RaiseDisconnected()
        {
            if (Interlocked.Exchange(ref _disconnected, 1) == 0)
                _raiser.Raise(this, ClientDisconnected, new SocketsArgs(string.Empty));
        }

        public string GetLocalAdress()
        {
            return ((IPEndPoint)_tcp.Client.LocalEndPoint).Address.ToString();
        }
    }
}
