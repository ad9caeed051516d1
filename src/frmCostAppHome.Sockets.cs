/*
 * Part of the home form that holds shared static state: full paths to two helper executables, plus
 * UDP sockets and endpoints for an IPv4 broadcast and an IPv6 multicast on port 161. All members
 * are static, so every instance of the form shares the same sockets.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Net;
using System.Net.Sockets;
using ELVELIA;

namespace ELVELIA
{
    public partial class frmCostAppHome : System.Windows.Forms.Form
    {
        /// <summary>
        /// Built once when the type loads, from the machine's Common Program Files folder; nothing
        /// here checks that the file exists.
        /// </summary>
        internal static string kawpdftEXE = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + @"\KIP\EXE\Kawpdft.exe";
        internal static string GetIPSDataEXE = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + @"\KIP\EXE\GetIPSData.exe";
        
        #region Socket stuff

        // Sockets
        public static Socket v4Server = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
        /// <summary>
        /// Created when the type loads but not bound here. The any-address, port-0 endpoint can
        /// take a sender's address for either socket, and ff02::1 is the link-local all-nodes
        /// multicast group.
        /// </summary>
        public static Socket v6Server = new Socket(AddressFamily.InterNetworkV6, SocketType.Dgram, ProtocolType.Udp);

        // ipEndPoints
        // Used in any protocol
        public static EndPoint v4Endpoint = new IPEndPoint(IPAddress.Any, 0);
        // Used for IPv4 broadcasts
        public static IPEndPoint v4Broadcast = new IPEndPoint(IPAddress.Broadcast, 161);
        // Used for IPv6 multicasts
        public static IPEndPoint v6Multicast = new IPEndPoint(IPAddress.Parse("ff02::1"), 161);

        #endregion Socket stuff

        private delegate void SetTextCallback(string text);
    }
}
