using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;

namespace ELVELIA
{
    /// <summary>
    /// Reads files from a printer over its file port, one connection per file.
    /// </summary>
    public static class Routines
    {
        //Open a connection to the printer (IPv4, or IPv6 with its %zone); throws when it cannot be reached
        public static TcpClient ConnectKIPPrinter(string ip, int port)
        {
            return new TcpClient(ip, port);
        }

        //Request: signature, start-read code, length-prefixed path. Reply: signature, file length
        //(-1 when the printer has no such file), file bytes. A bare name is in the printer's log folder.
        //Returns the copy in folder (by default Temp\Routines, apart from the logs the main window
        //pulls into Temp), which exists only when the file arrived; closes the connection.
        public static string DumpLogData(TcpClient connection, string remotePath, string folder = null)
        {
            folder = folder ?? Environment.GetEnvironmentVariable("Temp") + "\\Routines";
            Directory.CreateDirectory(folder);
            string localPath = folder + "\\" + remotePath.Substring(remotePath.LastIndexOf("\\") + 1);

            using (connection)
            {
                NetworkStream stream = connection.GetStream();
                BinaryWriter writer = new BinaryWriter(stream);
                writer.Write(Constants.KPSignature);
                writer.Write(Constants.KPStartFileRead);
                writer.Write(remotePath.Contains("\\") ? remotePath : Constants.LogPath + remotePath);
                writer.Flush();

                BinaryReader reader = new BinaryReader(stream);
                if (!reader.ReadBytes(Constants.KPSignature.Length).SequenceEqual(Constants.KPSignature))
                    throw new IOException("No printer reply");
                int length = reader.ReadInt32();

                File.Delete(localPath);
                if (length >= 0)
                {
                    byte[] data = reader.ReadBytes(length);
                    if (data.Length != length)
                        throw new EndOfStreamException();
                    File.WriteAllBytes(localPath, data);
                }
            }

            return localPath;
        }
    }
}
