using System.IO;
using System.Net;
using System.Net.Sockets;

namespace netclient
{
    class NetOp
    {
        /// <summary>
        /// Connects over TCP, sends a short and a string, then reads one short in reply and closes.
        /// </summary>
        public static void clientCreate(string ip, int port)
        {
            Socket c = new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);
            try
            {
                IPEndPoint ipep = new IPEndPoint(IPAddress.Parse(ip), port);
                c.Connect(ipep);
                NetworkStream ns = new NetworkStream(c);
                BinaryReader br = new BinaryReader(ns);
                BinaryWriter bw = new BinaryWriter(ns);
                short t = 2000;
                // The short goes through FromCsharpToJava so its byte order matches the server's.
                bw.Write(FromCsharpToJava.toShort(t));
                FromCsharpToJava.writeString(bw,"1234鹅鹅鹅");
                t = FromJavaToCsharp.toShort(br.ReadInt16());
            }
            finally
            {
                // Closing the socket ends the connection whether the exchange finished or threw.
                c.Close();
            }

        }
    }
}
