/*
 * Edits one scale database as a grid and moves it between the PC, CSV files and the scale's
 * indicator, over a serial port or a TCP connection. Setting Database rebuilds the DataTable
 * columns that the grid and every transfer read by position. Navigator buttons start uploads,
 * downloads, imports, exports and clears. Outgoing text goes through Send, which arms the watchdog
 * timer. Incoming characters from either link pass through ProcessChar, which handles XON/XOFF,
 * builds lines in InputBuffer and hands each completed line to ParseLine, so the Paused, Canceled,
 * WatchDog and InputBuffer fields are shared between the transfer loop, the receive events and the
 * timers.
 */
using DevExpress.XtraEditors;
using System;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ZylSerialPort;

namespace Raldevik
{
    public partial class DataEditor : UserControl
    {
        /// <summary>
        /// Holds the characters of the line being received; ProcessChar appends to it and clears it
        /// at each linefeed, and ParseLine reads it.
        /// </summary>
        string InputBuffer = string.Empty;
        SerialPort port = new SerialPort();
        /// <summary>
        /// Deadline for the next sign of life from the scale, moved 5 seconds ahead by PetTheDog
        /// and checked once a second by timer1_Tick.
        /// </summary>
        DateTime WatchDog = DateTime.Now;
        /// <summary>
        /// Local copy of the database, bound to the grid; columns follow Database.Columns in order,
        /// so field position in files and on the wire maps to column position.
        /// </summary>
        DataTable Table = new DataTable();
        /// <summary>
        /// Set by an XOFF and cleared by an XON in ProcessChar; Download waits while it is true.
        /// </summary>
        bool Paused = false;
        /// <summary>
        /// Set by the status bar's CANCEL button and read by Download between records.
        /// </summary>
        bool Canceled = false;

        private Raldevik.Database.Database _Database = null;
        public Raldevik.Database.Database Database
        {
            get
            {
                return _Database;
            }
            set
            {
                _Database = value;
                // Changing the database discards all local rows, because the columns are rebuilt
                // to match the new schema.
                RefreshSchema();
            }
        }

        public string Status
        {
            get
            {
                return barStaticItem1.Caption;
            }
            set
            {
                barStaticItem1.Caption = value;
                // Pumping messages here lets the caption repaint while Download runs its loop on
                // the UI thread.
                Application.DoEvents();
            }
        }

        public DataEditor()
        {
            InitializeComponent();
            // Serial data arrives through this event, while TCP data arrives through
            // ipport1_OnDataIn; both feed ProcessChar.
            port.Received += port_Received;
        }

        /// <summary>
        /// Unbinds the grid, empties the table, then adds one DataColumn per database column before
        /// rebinding, so the grid builds its columns from the new table; with no database the grid
        /// is left unbound and empty.
        /// </summary>
        private void RefreshSchema()
        {
            gridControl1.DataSource = null;
            gridView1.Columns.Clear();
            Table.Rows.Clear();
            Table.Columns.Clear();
            if (Database == null)
            {
                return;
            }
            // Without a sort, column order would not be fixed; sorting by Index ascending makes
            // the table's column order, and so every CSV and scale record, follow each column's
            // Index.
            if (Database.Columns.Sorting == null || Database.Columns.Sorting.Count < 1)
            {
                Database.Columns.Sorting = new DevExpress.Xpo.SortingCollection(new DevExpress.Xpo.SortProperty[] { new DevExpress.Xpo.SortProperty("Index", DevExpress.Xpo.DB.SortingDirection.Ascending) });
            }
            foreach (Raldevik.Database.DataColumn vColumn in Database.Columns)
            {
                System.Data.DataColumn vDataColumn = new System.Data.DataColumn(vColumn.Name);
                switch (vColumn.DataType)
                {
                    case Raldevik.Database.DataColumnType.Boolean:
                        vDataColumn.DataType = typeof(Boolean);
                        break;
                    case Raldevik.Database.DataColumnType.Double:
                        vDataColumn.DataType = typeof(System.Double);
                        break;
                    case Raldevik.Database.DataColumnType.Integer:
                        vDataColumn.DataType = typeof(System.Int32);
                        break;
                    // Any type other than Boolean, Double or Integer becomes a string column, and
                    // strings are the only columns Download may wrap in quotes.
                    default:
                        vDataColumn.DataType = typeof(System.String);
                        break;
                }
                Table.Columns.Add(vDataColumn);
            }
            gridControl1.DataSource = Table;
        }

        /// <summary>
        /// Custom buttons 0 to 5 are matched by position in the designer's CustomButtons list, so
        /// reordering that list changes which action each button runs.
        /// </summary>
        private void controlNavigator1_ButtonClick(object sender, NavigatorButtonClickEventArgs e)
        {
            if (Database == null)
            {
                return;
            }
            if (e.Button == controlNavigator1.Buttons.CustomButtons[0])
            {
                if (MessageBox.Show("Upload database from scale to PC?", "Please confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    Upload();
                }
            }
            if (e.Button == controlNavigator1.Buttons.CustomButtons[1])
            {
                // Download is refused when there are no local rows, so the scale's database is not
                // cleared and left empty by mistake.
                if (Table.Rows.Count < 1)
                {
                    MessageBox.Show("No data to send.");
                    return;
                }
                if (MessageBox.Show("Download database from PC to scale?", "Please confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // Commits a cell still being edited into Table before Download reads the rows.
                    gridView1.PostEditor();
                    gridView1.UpdateCurrentRow();
                    Download();
                }
            }
            if (e.Button == controlNavigator1.Buttons.CustomButtons[2])
            {
                openFileDialog1.FileName = string.Empty;
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    ImportData(openFileDialog1.FileName);
                }
            }
            if (e.Button == controlNavigator1.Buttons.CustomButtons[3])
            {
                SaveData();
            }
            if (e.Button == controlNavigator1.Buttons.CustomButtons[4])
            {
                if (MessageBox.Show("Clear the local database?", "Please confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    Table.Rows.Clear();
                    gridControl1.RefreshDataSource();
                }
            }
            if (e.Button == controlNavigator1.Buttons.CustomButtons[5])
            {
                if (MessageBox.Show("Clear database?", "Please confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // Saving is only offered; ClearDatabase then empties the local rows as well as
                    // the scale's database, so a file is the only copy left.
                    if (MessageBox.Show("Save the local database to a file first?", "Please confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        SaveData();
                    }
                    ClearDatabase();
                }
            }
        }

        /// <summary>
        /// Commits any pending cell edit first so the exported file includes it.
        /// </summary>
        private void SaveData()
        {
            saveFileDialog1.FileName = string.Empty;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                gridView1.PostEditor();
                gridView1.UpdateCurrentRow();
                ExportData(saveFileDialog1.FileName);
            }
        }

        /// <summary>
        /// Reads a CSV whose first line names the columns; each later line becomes one row, with
        /// fields matched to columns by header name. For example, with headers "Index,Name" the
        /// line "4,Pear" gives Index 4 and Name "Pear", while the line "4" is skipped because its
        /// field count differs from the header count.
        /// </summary>
        private void ImportData(string filename)
        {
            try
            {
                // Local rows are cleared before the file is checked, so choosing a missing or
                // one-line file leaves an empty table.
                Table.Rows.Clear();
                if (string.IsNullOrEmpty(filename) == true || File.Exists(filename) == false)
                {
                    return;
                }
                string[] Lines = File.ReadAllLines(filename);
                if (Lines.Length < 2)
                {
                    return;
                }
                // Fields are split on every comma with no quote handling, so a value that contains
                // a comma shifts the fields and the line is skipped by the count check.
                string[] headers = Lines[0].Split(',');
                if (headers.Length < 1)
                {
                    return;
                }
                for (int i = 1; i < Lines.Length; i++)
                {
                    string Line = Lines[i];
                    if (string.IsNullOrEmpty(Line) == false)
                    {
                        string[] values = Line.Split(',');
                        if (values.Length == headers.Length)
                        {
                            DataRow vDataRow = Table.NewRow();
                            for (int j = 0; j < headers.Length; j++)
                            {
                                String Header = headers[j];
                                string Value = values[j];
                                // Empty fields stay DBNull, and headers that name no table column
                                // are ignored, so extra file columns are harmless.
                                if (string.IsNullOrEmpty(Header) == false && string.IsNullOrEmpty(Value) == false)
                                {
                                    if (Table.Columns.IndexOf(Header) >= 0)
                                    {
                                        vDataRow[Header] = Convert.ChangeType(Value, Table.Columns[Header].DataType, CultureInfo.InvariantCulture);
                                    }
                                }
                            }
                            Table.Rows.Add(vDataRow);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A field that fails to convert stops the import at that line; rows added before
                // it stay in the table.
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Writes the column names as a comma-joined header, then one line per row in column order,
        /// producing the layout ImportData reads back.
        /// </summary>
        private void ExportData(string filename)
        {
            try
            {
                if (string.IsNullOrEmpty(filename))
                {
                    return;
                }
                StringBuilder sb = new StringBuilder();
                string Value = string.Empty;
                string Line = string.Empty;
                foreach (DataColumn vColumn in Table.Columns)
                {
                    if (string.IsNullOrEmpty(Line) == true)
                    {
                        Line = string.Format("{0}", vColumn.ColumnName);
                    }
                    else
                    {
                        Line = string.Format("{0},{1}", Line, vColumn.ColumnName);
                    }
                }
                sb.AppendLine(Line);
                foreach (DataRow vDataRow in Table.Rows)
                {
                    Line = string.Empty;
                    foreach (DataColumn vColumn in Table.Columns)
                    {
                        // Null cells are written as empty fields, which ImportData reads back as
                        // DBNull. Values are written without quoting, in the invariant culture's
                        // format, so a decimal comma never splits a field.
                        if (vDataRow.IsNull(vColumn) == true)
                        {
                            Value = string.Empty;
                        }
                        else
                        {
                            Value = Convert.ToString(vDataRow[vColumn], CultureInfo.InvariantCulture);
                        }
                        // The first column starts a fresh line, so the Line left over from the
                        // previous row or the header is overwritten.
                        if (vColumn.Ordinal == 0)
                        {
                            Line = string.Format("{0}", Value);
                        }
                        else
                        {
                            Line = string.Format("{0},{1}", Line, Value);
                        }
                    }
                    sb.AppendLine(Line);
                }
                File.WriteAllText(filename, sb.ToString());
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Clears the scale's database for Database.Number and, once connected, the local rows too;
        /// if Connect fails, nothing is cleared.
        /// </summary>
        private void ClearDatabase()
        {
            try
            {
                if (Connect() == false)
                {
                    return;
                }
                Table.Rows.Clear();
                gridControl1.RefreshDataSource();
                Send(string.Format("10,{0}%y",Database.Number)); //Clear database
                // The scale sends nothing back but the echo, so timer2 disconnects a second later.
                timer2.Enabled = true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Opens the serial port when Indicator.Host is empty and a TCP connection to Host and Port
        /// otherwise; any exception is shown to the user and reported as false.
        /// </summary>
        private bool Connect()
        {
            try
            {
                // A missing indicator or a port number of zero or less means there is no link to
                // open, for both serial and TCP.
                if (Database == null || Database.Indicator == null || Database.Indicator.Port <= 0)
                {
                    return false;
                }
                if (string.IsNullOrEmpty(Database.Indicator.Host) == true)
                {
                    port.BaudRate = Database.Indicator.Baud;
                    port.DataWidth = Database.Indicator.DataBits;
                    port.HardwareFlowControl = SerialPort.SerialHardwareFlowControl.NotUsed;
                    port.SoftwareFlowControl = SerialPort.SerialSoftwareFlowControl.XonXoff;
                    port.StopBits = SerialPort.SerialStopBits.One;
                    port.ParityBits = Database.Indicator.Parity;
                    // The port number is formatted to at least two digits, so 3 becomes "03", and
                    // Enum.Parse reads that digit string as a SerialCommPort value, not as a member
                    // name. A number with no matching member is therefore not rejected here.
                    string enumName = string.Format("{0:0#}", Database.Indicator.Port);
                    port.Port = (SerialPort.SerialCommPort)Enum.Parse(typeof(SerialPort.SerialCommPort), enumName);
                    port.Open();
                    Trace.WriteLine("Connected.");
                    return true;
                }
                else
                {
                    // For TCP the result is whatever ipport1 reports as connected after the call.
                    ipport1.Connect(Database.Indicator.Host, Database.Indicator.Port);
                    return ipport1.Connected;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Stops the watchdog and closes both links; each close has its own try so a failure on one
        /// still lets the other close, and errors are only traced.
        /// </summary>
        private void Disconnect()
        {
            try
            {
                timer1.Enabled = false;
                port.Close();
                Trace.WriteLine("Disconnected");
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
            }
            try
            {
                ipport1.Disconnect();
            }
            catch(Exception e)
            {
                Trace.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// Each send and each received chunk calls this, so a timeout needs 5 seconds with no
        /// traffic either way.
        /// </summary>
        void PetTheDog()
        {
            WatchDog = DateTime.Now.AddSeconds(5);  //5 second timeout
        }

        /// <summary>
        /// Sends over TCP when ipport1 is connected and over the serial port otherwise, then
        /// restarts the watchdog deadline and enables timer1.
        /// </summary>
        void Send(String Data)
        {
            try
            {
                Trace.WriteLine("SEND: " + Data);
                if (ipport1.Connected)
                {
                    ipport1.DataToSend = Data;
                }
                else
                {
                    port.SendASCIIString(Data);
                }
                PetTheDog();
                timer1.Enabled = true;
            }
            catch (Exception)
            {
                // The caller reports the error and stops, so nothing more goes to a broken link.
                Disconnect();
                throw;
            }
        }

        /// <summary>
        /// Only sends the request; the records arrive later through the receive events, ParseLine
        /// adds each as a row, and Complete runs when "ENDofDB" is received.
        /// </summary>
        private void Upload()
        {
            try
            {
                if (Table == null || Database == null)
                {
                    return;
                }
                if (Connect() == false)
                {
                    return;
                }
                // The table is emptied before the request so the received records replace the
                // local data rather than adding to it.
                Status = "Waiting";
                Table.Rows.Clear();
                gridControl1.RefreshDataSource();
                Send(string.Format("13,{0};{1}.1.1%y", Database.Number, Database.Indicator.ScalePort)); //Send database to indicator with response
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {
                // Runs as soon as the request is sent, so the caption reads Idle until ParseLine
                // reports the first received record.
                Status = "Idle";
            }
        }

        /// <summary>
        /// Clears the scale's database, announces a download, sends every row as one line and ends
        /// with "ENDofDB", all on the UI thread. Whether it ends normally, by cancel or by error,
        /// the finally block resets the status bar and disconnects; "Transfer complete" is only
        /// shown when the end marker was sent.
        /// </summary>
        private void Download()
        {
            bool complete = false;
            try
            {
                if (Connect() == false)
                {
                    return;
                }
                // Leftover flags from an earlier transfer would otherwise hold or stop this one at
                // its first record.
                Paused = false;
                Canceled = false;
                barButtonItem1.Enabled = true;
                Send(string.Format("10,{0}%y\r\n",Database.Number));  //Clear database first
                Send(string.Format("16,{0};{1}%y\r\n",Database.Number,Database.Indicator.ScalePort));  //Download database
                // The progress bar counts rows, and the loop sets its value to the zero-based
                // index of the record being sent.
                repositoryItemProgressBar1.Maximum = Table.Rows.Count;
                int delay = 0;
                if (Database != null && Database.Indicator != null)
                {
                    delay = Database.Indicator.Delay;
                }
                // A cancel stops before the next record, and "ENDofDB" is still sent after the
                // loop, so the scale receives a shorter database.
                for (int i = 0; i < Table.Rows.Count; i++)
                {
                    // XOFF holds the next record until XON, a cancel or the watchdog's time out.
                    while (Paused == true && Canceled == false && timer1.Enabled == true)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(10);
                    }
                    if (Canceled == true)
                    {
                        break;
                    }
                    barEditItem1.EditValue = i;
                    Status = i.ToString();
                    PetTheDog();
                    DataRow vDataRow = Table.Rows[i];
                    string Data = string.Empty;
                    for (int j = 0; j < Table.Columns.Count; j++)
                    {
                        if (j > 0)
                        {
                            Data += ",";
                        }
                        DataColumn vDataColumn = Table.Columns[j];
                        // With UseQuotes, a string column is wrapped in double quotes even when
                        // its value is null, giving an empty quoted field; other types are never
                        // quoted. For example, Index 3 and Name "Apple" are sent as 3,"Apple".
                        if (vDataColumn.DataType == typeof(string))
                        {
                            if (Database.Indicator.UseQuotes == true)
                            {
                                Data += "\"";
                            }
                        }
                        if (vDataRow.IsNull(vDataColumn) == false)
                        {
                            Data += Convert.ToString(vDataRow[vDataColumn], CultureInfo.InvariantCulture);
                        }
                        if (vDataColumn.DataType == typeof(string))
                        {
                            if (Database.Indicator.UseQuotes == true)
                            {
                                Data += "\"";
                            }
                        }
                    }
                    Send(Data+"\r\n");
                    // Indicator.Delay is a pause in milliseconds after each record, blocking the
                    // UI thread for that time.
                    if (delay>0)
                    {
                        System.Threading.Thread.Sleep(delay);
                    }
                }
                Send("ENDofDB\r\n");  //End transfer
                complete = true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {
                // The watchdog is stopped here so no timeout can fire after Disconnect has closed
                // the link.
                timer1.Enabled = false;
                Status = "Idle";
                barEditItem1.EditValue = 0;
                barButtonItem1.Enabled = false;
                if (complete == true)
                {
                    MessageBox.Show("Transfer complete");
                }
                Disconnect();
            }
        }

        /// <summary>
        /// Each element of the received buffer is taken as a code point and turned into one
        /// character before line handling.
        /// </summary>
        void port_Received(object sender, ZylSerialPort.DataEventArgs e)
        {
            try
            {
                PetTheDog();
                for (int i = 0; i < e.Buffer.Length; i++)
                {
                    char c = Char.ConvertFromUtf32(e.Buffer[i])[0];
                    ProcessChar(c);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Turns the incoming stream into lines: a carriage return hands the current buffer to
        /// ParseLine and the following linefeed empties it, so each CR LF pair yields one record.
        /// </summary>
        void ProcessChar(char c)
        {
            // Only when handshaking is on are characters 17 and 19 taken as flow control and left
            // out of the line; with it off they are kept as data.
            if (Database != null && Database.Indicator != null && Database.Indicator.Handshaking)
            {
                if (c == 17) //This is a XON command
                {
                    Trace.WriteLine("Resume");
                    Paused = false;
                    return;
                }
                else if (c == 19) //This is a XOFF command
                {
                    Trace.WriteLine("Paused");
                    Paused = true;
                    return;
                }
            }
            if (c == 10) //linefeed
            {
                InputBuffer = string.Empty;
                return;
            }
            else if (c == 13) //carriage return
            {
                ParseLine(InputBuffer);
                return;
            }
            InputBuffer += c.ToString();
        }

        /// <summary>
        /// Marshals to the UI thread with Invoke, which waits, so InputBuffer still holds the same
        /// line when it is checked below.
        /// </summary>
        void ParseLine(string Data)
        {
            if (this.InvokeRequired == true)
            {
                this.Invoke(new MethodInvoker(() => { ParseLine(Data); }));
                return;
            }
            if (string.IsNullOrEmpty(Data) == true)
            {
                return;
            }
            // The end marker finishes an upload; Complete then disconnects through timer3.
            if (InputBuffer == "ENDofDB")
            {
                Complete();
                return;
            }
            // Lines ending in "%y" are the echoes of the commands Send wrote, not records, so they
            // are dropped.
            if (InputBuffer.EndsWith("%y") == true)
            {
                return;
            }
            Trace.WriteLine("RECEIVE: " + Data);
            // Fields map to columns by position; a line with more fields than the table has
            // columns throws on the extra field.
            string[] Values = Data.Split(',');
            DataRow vDataRow = Table.NewRow();
            for (int i = 0; i < Values.Length; i++)
            {
                string Value = Values[i];
                if (string.IsNullOrEmpty(Value) == false)
                {
                    DataColumn vDataColumn = Table.Columns[i];
                    // Double quotes are trimmed so that records sent with UseQuotes come back as
                    // bare text. Convert.ChangeType parses with the invariant culture, as Download
                    // sends.
                    vDataRow[vDataColumn] = Convert.ChangeType(Value.Trim(new char[] { '"' }), vDataColumn.DataType, CultureInfo.InvariantCulture);
                }
            }
            Table.Rows.Add(vDataRow);
            Status = string.Format("Received {0}", Table.Rows.Count);
        }

        /// <summary>
        /// Stops the watchdog, refreshes the grid with the received rows and shows a message;
        /// timer3 starts only after the modal message is closed, and disconnects 250 ms later.
        /// </summary>
        void Complete()
        {
            if (this.InvokeRequired == true)
            {
                this.Invoke(new MethodInvoker(() => { Complete(); }));
                return;
            }
            timer1.Enabled = false;
            gridControl1.RefreshDataSource();
            MessageBox.Show("Complete.");
            timer3.Enabled = true;
        }

        /// <summary>
        /// Ticks every second while a transfer is active; once the deadline has passed it stops
        /// itself first so the modal message box cannot be followed by more timeout messages.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                if (DateTime.Now > WatchDog)
                {
                    timer1.Enabled = false;
                    MessageBox.Show("Time out waiting on response from scale");
                    Disconnect();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// One-shot delay after ClearDatabase: disables itself, then closes the link.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            timer2.Enabled = false;
            Disconnect();
        }

        /// <summary>
        /// TCP counterpart of port_Received: feeds each received character to ProcessChar after
        /// extending the watchdog deadline.
        /// </summary>
        private void ipport1_OnDataIn(object sender, nsoftware.IPWorks.IpportDataInEventArgs e)
        {
            try
            {
                PetTheDog();
                for (int i = 0; i < e.Text.Length; i++)
                {
                    char c = e.Text[i];
                    ProcessChar(c);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Only sets the flag; Download sees it when its loop reaches the next record or the pause
        /// wait.
        /// </summary>
        private void barButtonItem1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Canceled = true;
        }

        /// <summary>
        /// One-shot: disables itself before disconnecting, so an upload's link is closed once, 250
        /// ms after Complete.
        /// </summary>
        private void timer3_Tick(object sender, EventArgs e)
        {
            try
            {
                timer3.Enabled = false;
                Disconnect();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
