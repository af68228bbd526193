/*
 * Runs a download and then an upload over a real serial link, with socat joining two
 * pseudo-terminals linked into a fresh temporary folder. COM3 is set to the editor's end and COM4
 * to a path that is never created, so port 4 must fail before port 3 is used. The peer answers the
 * upload request by replaying the records it received during the download, so the rows read back
 * must match the rows sent.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using static ZylSerialPort.SerialPort;

namespace DataEditorTests
{
    public class SerialTests
    {
        [Fact]
        public void DownloadThenUploadOverAPseudoTerminalPairBringsTheRowsBack()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string editorEnd = Path.Combine(folder, "editor"), peerEnd = Path.Combine(folder, "peer");
            using (Process socat = Process.Start("socat", string.Format("pty,raw,echo=0,link={0} pty,raw,echo=0,link={1}", editorEnd, peerEnd)))
            {
                // Waits up to five seconds for socat to create both links before anything opens
                // them.
                SpinWait.SpinUntil(() => File.Exists(editorEnd) && File.Exists(peerEnd), 5000);
                Environment.SetEnvironmentVariable("COM3", editorEnd);
                Environment.SetEnvironmentVariable("COM4", Path.Combine(folder, "none"));
                Peer peer = null;
                // The peer sends back the records it was given, as a scale would.
                peer = new Peer(peerEnd, command => command.StartsWith("13,") ? command + "\r\n" + peer.Received.Split(new[] { "16,1;0%y\r\n", "ENDofDB" }, StringSplitOptions.None)[1] + "ENDofDB\r\n" : null);
                using (Harness harness = new Harness())
                {
                    // With Host null, Port selects the COMn variable set above.
                    harness.Indicator.Host = null;
                    harness.Indicator.Port = 4;
                    harness.Indicator.Baud = SerialBaudRate.br9600;
                    harness.Indicator.DataBits = SerialDataWidth.dw8;
                    harness.Rows(new object[] { 7, "Apple", 2.5, true }, new object[] { 8, null, null, false });
                    harness.Click(11);
                    // The failure message names the missing device, and both rows are left
                    // untouched.
                    Assert.Contains("none", harness.Messages.Last());
                    Assert.Equal(2, harness.Table.Rows.Count);

                    harness.Indicator.Port = 3;
                    harness.Click(12);
                    Assert.True(harness.WaitFor(() => peer.Received.Contains("ENDofDB")));
                    // The table is emptied so that rows present after the upload can only have
                    // come from the peer.
                    harness.Table.Rows.Clear();
                    harness.Click(11);
                    Assert.True(harness.WaitFor(() => harness.Messages.Contains("Complete.")));
                    Assert.Equal(new object[] { 7, "Apple", 2.5, true }, harness.Table.Rows[0].ItemArray);
                    Assert.Equal(new object[] { 8, DBNull.Value, DBNull.Value, false }, harness.Table.Rows[1].ItemArray);
                }
                // socat is killed explicitly because disposing the Process object does not stop
                // the process.
                socat.Kill();
            }
        }
    }
}
