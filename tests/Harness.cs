/*
 * Sets up a DataEditor on a shown form for the tests and opens its private fields and methods to
 * them by reflection. It also lets a test click navigator buttons and run the message loop until a
 * condition holds. Modal message boxes are answered by a UI timer that ticks inside their own
 * message loop. Peer is the other end of the editor's line: it answers each command ending in "%y"
 * on a background thread and keeps all received text. Tests run one at a time because they share
 * the thread culture and Application.OpenForms.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.Xpo;
using Raldevik;
using Raldevik.Database;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DataEditorTests
{
    /// <summary>
    /// A DataEditor on a shown form, bound to four columns made out of Index order as the example does,
    /// in a culture whose decimal separator is a comma. Every message box is answered by Answer (Yes or OK by default) and its text kept in Messages.
    /// </summary>
    sealed class Harness : IDisposable
    {
        public readonly Indicator Indicator;
        public readonly Database Database;
        public readonly DataEditor Editor;
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Asked only for boxes with Yes and No buttons. Every other box is given OK.
        /// </summary>
        public Func<string, DialogResult> Answer = text => DialogResult.Yes;
        readonly Form form = new Form();
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so it still fires while a modal box runs
        /// its own nested message loop.
        /// </summary>
        readonly System.Windows.Forms.Timer dismisser = new System.Windows.Forms.Timer { Interval = 50 };

        public Harness()
        {
            // With de-DE, 1.5 is written "1,5", so the tests see how values are parsed with a
            // comma as the decimal separator.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            Session session = new Session();
            Indicator = new Indicator(session) { Name = "Scale", Host = "127.0.0.1" };
            Database = new Database(session) { Number = 1, Indicator = Indicator };
            new DataColumn(session) { Table = Database, Index = 2, Name = "Price", DataType = DataColumnType.Double };
            new DataColumn(session) { Table = Database, Index = 0, Name = "Code", DataType = DataColumnType.Integer };
            new DataColumn(session) { Table = Database, Index = 3, Name = "Active", DataType = DataColumnType.Boolean };
            new DataColumn(session) { Table = Database, Index = 1, Name = "Name", DataType = DataColumnType.String };
            Editor = new DataEditor { Dock = DockStyle.Fill, Database = Database };
            form.Controls.Add(Editor);
            form.Show();
            dismisser.Tick += (sender, e) =>
            {
                // ToArray copies the list, because closing a box removes it from OpenForms during
                // the loop.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(open => open.GetType().Name == "MessageBoxForm").ToArray())
                {
                    // Relies on the private fields msgbox_text and msgbox_buttons of Mono's
                    // MessageBoxForm.
                    string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    Messages.Add(text);
                    MessageBoxButtons buttons = (MessageBoxButtons)box.GetType().GetField("msgbox_buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    // Setting DialogResult closes the modal box and makes its Show call return
                    // that value.
                    box.DialogResult = buttons == MessageBoxButtons.YesNo ? Answer(text) : DialogResult.OK;
                }
            };
            dismisser.Start();
        }

        /// <summary>
        /// A wrong field name gives a null FieldInfo and a NullReferenceException. A wrong T gives
        /// an InvalidCastException.
        /// </summary>
        public T Field<T>(string name)
        {
            return (T)typeof(DataEditor).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Editor);
        }

        public void Call(string method, params object[] args)
        {
            // Exceptions thrown by the method arrive wrapped in a TargetInvocationException.
            typeof(DataEditor).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Editor, args);
        }

        public System.Data.DataTable Table
        {
            // Read afresh on each use, so it follows the editor if it replaces its table.
            get { return Field<System.Data.DataTable>("Table"); }
        }

        /// <summary>
        /// Clicks the navigator's button at that place, as a user would: First, PrevPage, Prev, Next,
        /// NextPage, Last, Append, Remove, Edit, EndEdit, CancelEdit, then the six custom buttons.
        /// </summary>
        public void Click(int button)
        {
            // In the stub's order, Append is 6, EndEdit is 9 and the first custom button is 11.
            // PerformClick runs ButtonClick and then the button's action before it returns.
            Field<ControlNavigator>("controlNavigator1").Items[button].PerformClick();
        }

        public void Rows(params object[][] rows)
        {
            foreach (object[] row in rows)
            {
                // Each array holds one row's values in the table's column order.
                Table.Rows.Add(row);
            }
        }

        /// <summary>
        /// Runs the form's messages until the condition holds or the time is up.
        /// </summary>
        public bool WaitFor(Func<bool> condition, double seconds = 10)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (condition() == false && watch.Elapsed.TotalSeconds < seconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // Checked once more, so a condition that became true during the last pass still
            // counts. On timeout this returns false rather than throwing.
            return condition();
        }

        public void Dispose()
        {
            dismisser.Dispose();
            form.Dispose();
        }
    }

    /// <summary>
    /// The other end of the line: keeps all it receives, on TCP at 127.0.0.1 or on a serial device, and
    /// sends Reply's answer to each command that ends in "%y".
    /// </summary>
    sealed class Peer : IDisposable
    {
        /// <summary>
        /// Written by the reader thread and read by tests, so every access takes its lock.
        /// </summary>
        readonly StringBuilder received = new StringBuilder();
        readonly Func<string, string> reply;
        readonly TcpListener listener;

        public Peer(Func<string, string> reply)
        {
            this.reply = reply;
            // Port 0 lets the system choose a free port, which tests read through Port.
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Start(() =>
            {
                // Serves one connection at a time. Received text builds up across connections.
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        Serve(client.GetStream(), client.GetStream());
                        // Set only when a connection ends by the client closing it, and never
                        // reset.
                        Closed = true;
                    }
                }
            });
        }

        public Peer(string device, Func<string, string> reply)
        {
            this.reply = reply;
            // Buffers of size 1 pass bytes straight through to the device. Port works only for the
            // TCP peer.
            Start(() => Serve(new FileStream(device, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1), new FileStream(device, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1)));
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public bool Closed { get; private set; }

        public string Received
        {
            get { lock (received) return received.ToString(); }
        }

        static void Start(ThreadStart serve)
        {
            new Thread(() =>
            {
                try
                {
                    // A failing stream or a stopped listener ends the thread quietly.
                    serve();
                }
                catch (Exception)
                {
                }
            }) { IsBackground = true }.Start();
        }

        void Serve(Stream input, Stream output)
        {
            byte[] buffer = new byte[4096];
            // Starting at the length already received keeps a new connection from answering
            // earlier commands again.
            int count, handled = Received.Length, end;
            while ((count = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                lock (received)
                {
                    received.Append(Encoding.ASCII.GetString(buffer, 0, count));
                }
                string text = Received;
                // A command split over two reads is answered once its "%y" has arrived.
                while ((end = text.IndexOf("%y", handled)) >= 0)
                {
                    // The command starts after the last '\n' before "%y". For "OK\r\n10,1%y", end
                    // is 8 and the newline is at 3, so start is 4 and the command is "10,1%y".
                    // With no newline, start is 0.
                    int start = text.LastIndexOf('\n', end) + 1;
                    string answer = reply(text.Substring(start, end + 2 - start));
                    handled = end + 2;
                    // A null answer sends nothing.
                    if (answer != null)
                    {
                        // Answers are written as Latin-1, one byte per char. Incoming bytes are
                        // read as ASCII, so any byte above 127 becomes '?'.
                        byte[] data = Encoding.GetEncoding(28591).GetBytes(answer);
                        output.Write(data, 0, data.Length);
                        output.Flush();
                    }
                }
            }
        }

        public void Dispose()
        {
            // Stopping the listener makes the accept throw, which ends the TCP thread. The serial
            // peer has no listener to stop.
            listener?.Stop();
        }
    }
}
