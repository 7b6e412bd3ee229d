// Stand-in for the casting receivers on the network and their query server, which the main
// program asks over UDP (sixPINCode.getIP, DLLer.GetDeviceName, WiFiManager's address check).
// It reads the receivers file of the ClientDLL stand-in (one a line: address,name,version,
// six-digit code,password or nothing) and answers on this machine's addresses only:
//   Receivers.exe <receivers file> <query server address> <query server port>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Receivers
{
    public class ReceiversServer : IDisposable
    {
        /// <summary>
        /// The receivers' own port, QClientS.CastValues.DATAPORT.
        /// </summary>
        public const int DATAPORT = 11105;

        private readonly List<string[]> receivers;
        private readonly List<UdpClient> sockets = new List<UdpClient>();

        /// <summary>
        /// The query server's port; the one asked for, or the one given when 0 was asked.
        /// </summary>
        public int QueryPort { get; private set; }

        public ReceiversServer(string receiversFile, string queryAddress, int queryPort)
        {
            receivers = File.ReadAllLines(receiversFile)
                .Where(line => line.Trim().Length > 0)
                .Select(line => line.Split(','))
                .ToList();
            UdpClient query = Listen(new IPEndPoint(IPAddress.Parse(queryAddress), queryPort), AnswerQuery);
            QueryPort = ((IPEndPoint)query.Client.LocalEndPoint).Port;
            foreach (string[] receiver in receivers)
            {
                Listen(new IPEndPoint(IPAddress.Parse(receiver[0]), DATAPORT), request => AnswerAsReceiver(receiver, request));
            }
        }

        private UdpClient Listen(IPEndPoint endPoint, Func<byte[], byte[]> answer)
        {
            UdpClient udp = new UdpClient(endPoint);
            sockets.Add(udp);
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        IPEndPoint remote = null;
                        byte[] reply = answer(udp.Receive(ref remote));
                        if (reply != null)
                            udp.Send(reply, reply.Length, remote);
                    }
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
            return udp;
        }

        /// <summary>
        /// Request: type byte, then the six-digit code. Reply: type byte, length byte, then the
        /// receiver's name for type 1; length 0 for an unknown code or another type.
        /// </summary>
        private byte[] AnswerQuery(byte[] request)
        {
            if (request.Length < 1)
                return null;
            string code = Encoding.ASCII.GetString(request, 1, request.Length - 1);
            string[] receiver = receivers.FirstOrDefault(r => r.Length > 3 && r[3] == code);
            byte[] answer = receiver != null && request[0] == 1 ? Encoding.UTF8.GetBytes(receiver[1]) : new byte[0];
            return new[] { request[0], (byte)answer.Length }.Concat(answer).ToArray();
        }

        /// <summary>
        /// Probe 21 is answered 22. Request type 1 is answered with the type, the version's
        /// length and bytes, the name's length, three empty bytes and the name's bytes.
        /// </summary>
        private static byte[] AnswerAsReceiver(string[] receiver, byte[] request)
        {
            if (request.Length < 1)
                return null;
            if (request[0] == 21)
                return new byte[] { 22 };
            if (request[0] != 1)
                return null;
            byte[] version = Encoding.UTF8.GetBytes(receiver.Length > 2 ? receiver[2] : "");
            byte[] name = Encoding.UTF8.GetBytes(receiver.Length > 1 ? receiver[1] : "");
            return new byte[] { 1, (byte)version.Length }.Concat(version)
                .Concat(new byte[] { (byte)name.Length, 0, 0, 0 }).Concat(name).ToArray();
        }

        public void Dispose()
        {
            foreach (UdpClient udp in sockets)
                udp.Close();
        }

        public static void Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.WriteLine("Receivers.exe <receivers file> <query server address> <query server port>");
                return;
            }
            using (ReceiversServer server = new ReceiversServer(args[0], args[1], int.Parse(args[2])))
            {
                Console.WriteLine("Query server on {0}:{1}; press Enter to stop.", args[1], server.QueryPort);
                Console.ReadLine();
            }
        }
    }
}
