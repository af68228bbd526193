// Replacement for ZylSerialPort, which no registry serves. COMn is the device path in the environment
// variable COMn, or else /dev/ttyS(n-1). Mono's System.IO.Ports cannot open a pseudo-terminal, so the
// device is opened as a file, its line is set with stty, and a background thread reads it and raises
// Received for each chunk. Only the members DataEditor and the model call.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace ZylSerialPort
{
    public class SerialPort
    {
        FileStream reader;
        FileStream writer;
        Thread thread;

        public enum SerialBaudRate
        {
            br1200 = 1200,
            br2400 = 2400,
            br4800 = 4800,
            br9600 = 9600,
            br19200 = 19200,
            br38400 = 38400,
            br57600 = 57600,
            br115200 = 115200
        }

        public enum SerialDataWidth
        {
            dw5 = 5,
            dw6,
            dw7,
            dw8
        }

        public enum SerialParityBits
        {
            None,
            Odd,
            Even
        }

        public enum SerialHardwareFlowControl
        {
            NotUsed
        }

        public enum SerialSoftwareFlowControl
        {
            XonXoff
        }

        public enum SerialStopBits
        {
            One
        }

        public enum SerialCommPort
        {
            COM1 = 1,
            COM2,
            COM3,
            COM4
        }

        public event EventHandler<DataEventArgs> Received;

        public SerialBaudRate BaudRate { get; set; }

        public SerialDataWidth DataWidth { get; set; }

        public SerialHardwareFlowControl HardwareFlowControl { get; set; }

        public SerialParityBits ParityBits { get; set; }

        public SerialCommPort Port { get; set; }

        public SerialSoftwareFlowControl SoftwareFlowControl { get; set; }

        public SerialStopBits StopBits { get; set; }

        public void Open()
        {
            Close();
            // The reader of an earlier Open ends within a tenth of a second; it must not take this
            // line's data.
            thread?.Join(1000);
            string device = Environment.GetEnvironmentVariable("COM" + (int)Port) ?? "/dev/ttyS" + ((int)Port - 1);
            FileStream input = new FileStream(device, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            try
            {
                writer = new FileStream(device, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
                // One stop bit, no RTS/CTS and XON/XOFF are the only settings their enums name. A read
                // returns after a tenth of a second without data, so the reader can see Close.
                string parity = ParityBits == SerialParityBits.None ? "-parenb" : ParityBits == SerialParityBits.Odd ? "parenb parodd" : "parenb -parodd";
                Stty(device, string.Format("{0} cs{1} {2} -cstopb -crtscts raw -echo ixon ixoff min 0 time 1", (int)BaudRate, (int)DataWidth, parity));
            }
            catch
            {
                input.Dispose();
                Close();
                throw;
            }
            reader = input;
            thread = new Thread(() => Read(input)) { IsBackground = true };
            thread.Start();
        }

        public void Close()
        {
            reader = null;
            writer?.Dispose();
            writer = null;
        }

        public void SendASCIIString(string data)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(data);
            writer.Write(bytes, 0, bytes.Length);
            writer.Flush();
        }

        static void Stty(string device, string settings)
        {
            ProcessStartInfo start = new ProcessStartInfo("stty", "-F " + device + " " + settings) { UseShellExecute = false, RedirectStandardError = true };
            using (Process stty = Process.Start(start))
            {
                string error = stty.StandardError.ReadToEnd();
                stty.WaitForExit();
                if (stty.ExitCode != 0)
                {
                    throw new IOException(error.Trim());
                }
            }
        }

        void Read(FileStream input)
        {
            byte[] buffer = new byte[4096];
            try
            {
                while (input == reader)
                {
                    int count = input.Read(buffer, 0, buffer.Length);
                    if (count > 0)
                    {
                        Received?.Invoke(this, new DataEventArgs(buffer.Take(count).ToArray()));
                    }
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                input.Dispose();
            }
        }
    }

    public class DataEventArgs : EventArgs
    {
        public DataEventArgs(byte[] buffer)
        {
            Buffer = buffer;
        }

        public byte[] Buffer { get; }
    }
}
