// Scale stand-in: not a real indicator, just enough of one for DataEditor to talk to. Its argument is
// a TCP port on this machine to listen on, or the path of a serial device (such as one end of a socat
// pseudo-terminal pair). A command ends in "%y" and is echoed back as a line; "10,N%y" empties table N,
// "16,N;P%y" takes CR LF records into table N until "ENDofDB", and "13,N;P.1.1%y" sends table N back
// followed by "ENDofDB". Tables live in memory until the process ends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

static class Program
{
    static readonly Dictionary<string, List<string>> Tables = new Dictionary<string, List<string>>();

    static void Main(string[] args)
    {
        int port;
        if (int.TryParse(args[0], out port) == false)
        {
            Console.WriteLine("Serving " + args[0]);
            using (FileStream input = new FileStream(args[0], FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1))
            using (FileStream output = new FileStream(args[0], FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1))
            {
                Serve(input, output);
            }
            return;
        }
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("Listening on 127.0.0.1:" + port);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => { using (client) Serve(client.GetStream(), client.GetStream()); }).Start();
        }
    }

    static void Serve(Stream input, Stream output)
    {
        List<string> receiving = null;
        StringBuilder line = new StringBuilder();
        int next;
        while ((next = input.ReadByte()) >= 0)
        {
            char c = (char)next;
            if (c != '\r' && c != '\n')
            {
                line.Append(c);
            }
            if (receiving == null && line.ToString().EndsWith("%y"))
            {
                string command = line.ToString();
                line.Clear();
                Console.WriteLine("Command: " + command);
                Write(output, command + "\r\n");
                string[] parts = command.Substring(0, command.Length - 2).Split(',', ';');
                lock (Tables)
                {
                    if (Tables.ContainsKey(parts[1]) == false)
                    {
                        Tables[parts[1]] = new List<string>();
                    }
                    List<string> table = Tables[parts[1]];
                    if (parts[0] == "10")
                    {
                        table.Clear();
                    }
                    else if (parts[0] == "16")
                    {
                        receiving = table;
                    }
                    else if (parts[0] == "13")
                    {
                        table.ForEach(record => Write(output, record + "\r\n"));
                        Write(output, "ENDofDB\r\n");
                    }
                }
            }
            else if (receiving != null && (c == '\r' || c == '\n') && line.Length > 0)
            {
                string record = line.ToString();
                line.Clear();
                Console.WriteLine("Record: " + record);
                if (record == "ENDofDB")
                {
                    receiving = null;
                }
                else
                {
                    lock (Tables)
                    {
                        receiving.Add(record);
                    }
                }
            }
        }
    }

    static void Write(Stream output, string text)
    {
        byte[] data = Encoding.ASCII.GetBytes(text);
        output.Write(data, 0, data.Length);
        output.Flush();
    }
}
