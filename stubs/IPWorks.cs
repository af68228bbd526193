// Replacement for nsoftware.IPWorks.Ipport, which no registry serves: a TCP client on System.Net.Sockets
// that raises OnDataIn from a reader thread for every chunk that arrives. Only the members DataEditor
// calls.
using System;
using System.ComponentModel;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace nsoftware.IPWorks
{
    public class Ipport : Component
    {
        // One char per byte, both ways, so control characters such as XON and XOFF pass unchanged.
        static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        TcpClient client;

        public Ipport(IContainer container)
        {
            container.Add(this);
        }

        public delegate void OnDataInHandler(object sender, IpportDataInEventArgs e);

        public event OnDataInHandler OnDataIn;

        public string About { get; set; }

        public bool Connected
        {
            get { return client != null && client.Connected; }
        }

        public string DataToSend
        {
            set
            {
                byte[] data = Latin1.GetBytes(value);
                client.GetStream().Write(data, 0, data.Length);
            }
        }

        /// <summary>
        /// Connects before it returns, and then reads on a background thread until the connection
        /// closes.
        /// </summary>
        public void Connect(string host, int port)
        {
            Disconnect();
            client = new TcpClient(host, port);
            NetworkStream stream = client.GetStream();
            new Thread(() => Read(stream)) { IsBackground = true }.Start();
        }

        public void Disconnect()
        {
            client?.Close();
            client = null;
        }

        void Read(NetworkStream stream)
        {
            byte[] buffer = new byte[4096];
            try
            {
                int count;
                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    OnDataIn?.Invoke(this, new IpportDataInEventArgs(Latin1.GetString(buffer, 0, count)));
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            Disconnect();
            base.Dispose(disposing);
        }
    }

    public class IpportDataInEventArgs : EventArgs
    {
        public IpportDataInEventArgs(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }
}
