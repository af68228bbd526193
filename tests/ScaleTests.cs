/*
 * Checks the scale transfers by pointing the harness's Indicator at a Peer, whose callback maps
 * each received command to a reply, where null sends nothing. Tests compare the text the peer
 * received with the expected command stream, and the harness's recorded message texts with the
 * expected prompts and results. A download is framed by the clear and header commands before the
 * rows and ENDofDB after them; an upload sends one request and replaces the table with the parsed
 * records. Refused connections, throwing peers and silence must end in messages without the
 * success text.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DataEditorTests
{
    public class ScaleTests
    {
        /// <summary>
        /// Further button indices for harness.Click.
        /// </summary>
        const int Upload = 11, Download = 12, ClearScale = 16;
        /// <summary>
        /// Upload reply: the first line repeats the upload request, then two records and the
        /// terminator; the second record leaves Name and Price empty.
        /// </summary>
        const string Records = "13,1;0.1.1%y\r\n7,\"Apple\",2.5,True\r\n8,,,False\r\nENDofDB\r\n";

        [Fact]
        public void DownloadSendsTheRowsInColumnOrderQuotedWhenAsked()
        {
            // Runs once with quoting and once without, each with a fresh peer and harness.
            foreach (bool quotes in new[] { true, false })
            {
                using (Peer peer = new Peer(command => command + "\r\n"))
                using (Harness harness = new Harness())
                {
                    harness.Indicator.Port = peer.Port;
                    harness.Indicator.UseQuotes = quotes;
                    harness.Rows(new object[] { null, "Apple", 2.5, true }, new object[] { 8, null, null, false });
                    harness.Click(Download);
                    Assert.True(harness.WaitFor(() => peer.Closed));
                    // Quoting applies only to the string column: a null Name becomes an empty
                    // quoted pair, while null numbers stay empty in both modes.
                    string expected = quotes ? ",\"Apple\",2.5,True\r\n8,\"\",,False\r\n" : ",Apple,2.5,True\r\n8,,,False\r\n";
                    // The echoing peer receives the clear command and a header command, then the
                    // rows, then ENDofDB, each line ending in CRLF.
                    Assert.Equal("10,1%y\r\n16,1;0%y\r\n" + expected + "ENDofDB\r\n", peer.Received);
                    Assert.Equal(new[] { "Download database from PC to scale?", "Transfer complete" }, harness.Messages);
                }
            }
        }

        [Fact]
        public void DownloadThatFailsStopsAndDoesNotSayComplete()
        {
            // refusing is disposed before its port is used, so that connection is refused; closing
            // throws from its callback on the first command.
            using (Peer refusing = new Peer(command => null))
            using (Peer closing = new Peer(command => throw new Exception()))
            using (Harness harness = new Harness())
            {
                harness.Indicator.Delay = 50;
                harness.Rows(Enumerable.Range(1, 10).Select(code => new object[] { code, "Apple", 2.5, true }).ToArray());
                harness.Indicator.Port = refusing.Port;
                refusing.Dispose();
                harness.Click(Download);
                harness.Indicator.Port = closing.Port;
                harness.Click(Download);
                // Two failed attempts give four messages, and none of them claims success.
                Assert.Equal(4, harness.Messages.Count);
                Assert.DoesNotContain("Transfer complete", harness.Messages);
            }
        }

        [Fact]
        public void DownloadOfAnEmptyGridSendsNothing()
        {
            using (Harness harness = new Harness())
            {
                harness.Click(Download);
                Assert.True(harness.WaitFor(() => harness.Messages.Count > 0));
                // The empty-grid notice is the only message, so no confirmation prompt comes
                // before it.
                Assert.Equal("No data to send.", harness.Messages.Single());
            }
        }

        [Fact]
        public void UploadReplacesTheRowsWithTheScalesRecords()
        {
            using (Peer peer = new Peer(command => Records))
            using (Harness harness = new Harness())
            {
                harness.Indicator.Port = peer.Port;
                // This old row must be gone afterwards, since exactly the two uploaded records
                // remain.
                harness.Rows(new object[] { 1, "Old", 1.0, false });
                harness.Click(Upload);
                Assert.True(harness.WaitFor(() => harness.Messages.Contains("Complete.")));
                // The upload request arrives without a line ending, unlike the download lines.
                Assert.Equal("13,1;0.1.1%y", peer.Received);
                Assert.Equal(new object[] { 7, "Apple", 2.5, true }, harness.Table.Rows[0].ItemArray);
                // Empty fields become DBNull, and the quoted Apple loses its quotes.
                Assert.Equal(new object[] { 8, DBNull.Value, DBNull.Value, false }, harness.Table.Rows[1].ItemArray);
                Assert.Equal(2, harness.Table.Rows.Count);
                Assert.True(harness.WaitFor(() => peer.Closed));
            }
        }

        [Fact]
        public void HandshakingConsumesXonAndXoff()
        {
            // With handshaking on, the XOFF (0x13) and XON (0x11) inside the reply are removed
            // from the data; with it off they stay in the Name text.
            foreach (bool handshaking in new[] { true, false })
            {
                using (Peer peer = new Peer(command => "7,\"Ap\x13ple\x11\",2.5,True\r\nENDofDB\r\n"))
                using (Harness harness = new Harness())
                {
                    harness.Indicator.Port = peer.Port;
                    harness.Indicator.Handshaking = handshaking;
                    harness.Click(Upload);
                    Assert.True(harness.WaitFor(() => harness.Messages.Contains("Complete.")));
                    Assert.Equal(handshaking ? "Apple" : "Ap\x13ple\x11", harness.Table.Rows[0]["Name"]);
                }
            }
            // XOFF in answer to the clear holds the records until XON comes a second later.
            using (Peer peer = new Peer(command =>
            {
                if (command.StartsWith("10"))
                {
                    return "\x13";
                }
                // Every later command is answered with XON only after a one-second pause.
                System.Threading.Thread.Sleep(1000);
                return "\x11";
            }))
            using (Harness harness = new Harness())
            {
                harness.Indicator.Port = peer.Port;
                harness.Indicator.Handshaking = true;
                harness.Indicator.Delay = 100;
                harness.Rows(new object[] { 7, "Apple", 2.5, true }, new object[] { 8, "Pear", 1.0, false });
                Stopwatch watch = Stopwatch.StartNew();
                harness.Click(Download);
                // Elapsed time must cover the one-second hold but stay under three seconds,
                // showing that XON resumes the transfer.
                Assert.InRange(watch.Elapsed.TotalSeconds, 1, 3);
                Assert.True(harness.WaitFor(() => peer.Closed));
                // Price 1.0 is written as 1.
                Assert.EndsWith("8,Pear,1,False\r\nENDofDB\r\n", peer.Received);
            }
        }

        [Fact]
        public void ClearEmptiesTheScaleAndTheGridAndARefusedConnectionKeepsTheGrid()
        {
            using (Peer peer = new Peer(command => command + "\r\n"))
            using (Harness harness = new Harness())
            {
                // Declines the Save prompt and accepts every other prompt, including the clear
                // confirmation.
                harness.Answer = text => text.StartsWith("Save") ? DialogResult.No : DialogResult.Yes;
                harness.Rows(new object[] { 7, "Apple", 2.5, true });
                harness.Indicator.Port = peer.Port;
                // Disposing the peer before the click makes the connection refused, and the grid
                // must keep its row.
                peer.Dispose();
                harness.Click(ClearScale);
                Assert.Contains("refused", harness.Messages.Last());
                Assert.Equal(1, harness.Table.Rows.Count);
            }
            using (Peer peer = new Peer(command => command + "\r\n"))
            using (Harness harness = new Harness())
            {
                harness.Answer = text => text.StartsWith("Save") ? DialogResult.No : DialogResult.Yes;
                harness.Rows(new object[] { 7, "Apple", 2.5, true });
                harness.Indicator.Port = peer.Port;
                harness.Click(ClearScale);
                Assert.True(harness.WaitFor(() => peer.Closed, 3));
                // Only the clear command reaches the scale, and the local rows are then removed
                // too.
                Assert.Equal("10,1%y", peer.Received);
                Assert.Equal(0, harness.Table.Rows.Count);
                // Exactly these two prompts are recorded, in this order, with no completion
                // message.
                Assert.Equal(new[] { "Clear database?", "Save the local database to a file first?" }, harness.Messages);
            }
        }

        [Fact]
        public void ASilentScaleTimesOut()
        {
            using (Peer peer = new Peer(command => null))
            using (Harness harness = new Harness())
            {
                harness.Indicator.Port = peer.Port;
                Stopwatch watch = Stopwatch.StartNew();
                harness.Click(Upload);
                Assert.True(harness.WaitFor(() => peer.Closed, 10));
                // The window brackets the editor's response timeout, and the last message reports
                // the timeout.
                Assert.InRange(watch.Elapsed.TotalSeconds, 4.5, 7);
                Assert.Equal("Time out waiting on response from scale", harness.Messages.Last());
            }
        }
    }
}
