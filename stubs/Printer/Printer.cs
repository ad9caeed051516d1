// Printer stand-in: a plain device for trying the program on loopback. It serves the files of a
// folder (its disk) over TCP 8421 in the file-read framing of src/Routines.cs, and answers the
// SNMP discovery GET on UDP 161 with a device id built from its StatInfo/IPSUnattend.dat.
// Usage: Printer.exe <disk folder>
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ELVELIA;

static class Printer
{
    static string disk;

    static void Main(string[] args)
    {
        disk = Path.GetFullPath(args[0]);
        TcpListener files = new TcpListener(IPAddress.Any, 8421);
        files.Start();
        UdpClient snmp = new UdpClient(new IPEndPoint(IPAddress.Any, 161));
        new Thread(() => Discovery(snmp)) { IsBackground = true }.Start();
        Console.WriteLine("Printer serving " + disk + " on TCP 8421 and UDP 161");

        while (true)
            using (TcpClient client = files.AcceptTcpClient())
            {
                BinaryReader reader = new BinaryReader(client.GetStream());
                BinaryWriter writer = new BinaryWriter(client.GetStream());
                if (!reader.ReadBytes(Constants.KPSignature.Length).SequenceEqual(Constants.KPSignature) || !reader.ReadBytes(Constants.KPStartFileRead.Length).SequenceEqual(Constants.KPStartFileRead))
                    continue;
                string path = reader.ReadString();
                string file = Find(path);
                Console.WriteLine("read " + path + (file == null ? ": no such file" : ""));
                writer.Write(Constants.KPSignature);
                byte[] data = file == null ? null : File.ReadAllBytes(file);
                writer.Write(data == null ? -1 : data.Length);
                if (data != null)
                    writer.Write(data);
                writer.Flush();
            }
    }

    // Resolves a '\' path from the disk root one name at a time, ignoring case.
    static string Find(string path)
    {
        string found = disk;
        foreach (string name in path.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries))
            found = Directory.Exists(found) ? Directory.EnumerateFileSystemEntries(found)
                .FirstOrDefault(e => string.Equals(Path.GetFileName(e), name, StringComparison.OrdinalIgnoreCase)) : null;
        return File.Exists(found) ? found : null;
    }

    // Answers a GetRequest with a GetResponse holding the device id for the requested OID, in
    // short-form lengths with a one-byte request-id (the low byte of the request's).
    static void Discovery(UdpClient snmp)
    {
        while (true)
        {
            IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
            byte[] req = snmp.Receive(ref from);
            int c = req[6];
            if (req[7 + c] != 0xA0)
                continue;
            int p = 11 + c + req[10 + c];           // after the request-id
            byte id = req[p - 1];
            p += 10;                                // error-status, error-index, two SEQUENCE headers
            byte[] oid = req.Skip(p + 2).Take(req[p + 1]).ToArray();
            string model = File.ReadAllLines(Find(@"\StatInfo\IPSUnattend.dat")).First(l => l.StartsWith("Model=")).Substring(6);
            byte[] value = Encoding.ASCII.GetBytes("MFG:KIP;CMD:HPGL2;MDL:KIP " + model + ";CLS:PRINTER;");
            byte[] reply = Tlv(0x30, Tlv(2, 0), Tlv(4, req.Skip(7).Take(c).ToArray()),
                Tlv(0xA2, Tlv(2, id), Tlv(2, 0), Tlv(2, 0), Tlv(0x30, Tlv(0x30, Tlv(6, oid), Tlv(4, value)))));
            snmp.Send(reply, reply.Length, from);
            Console.WriteLine("discovery from " + from + ": " + model);
        }
    }

    static byte[] Tlv(byte tag, params byte[] content)
    {
        return new[] { tag, (byte)content.Length }.Concat(content).ToArray();
    }

    static byte[] Tlv(byte tag, params byte[][] parts)
    {
        return Tlv(tag, parts.SelectMany(b => b).ToArray());
    }
}
