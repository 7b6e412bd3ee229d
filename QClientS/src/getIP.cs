using QClientS;
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace sixPINCode
{
    /// <summary>
    /// 通过6位投屏码向查询服务器询问接收端
    /// </summary>
    public class getIP
    {
        /// <summary>
        /// The answer of the last query; empty when the code is unknown or no answer came.
        /// </summary>
        public static string DeviceName = string.Empty;

        /// <summary>
        /// Request: the type byte, then the code in ASCII. Reply: the type byte, the length byte,
        /// then the answer in UTF-8; length 0 means the code is unknown.
        /// </summary>
        public void getIPFromServer(string pinCode, string serverIp, int type, int port)
        {
            DeviceName = string.Empty;
            byte[] code = Encoding.ASCII.GetBytes(pinCode);
            byte[] sendData = new byte[code.Length + 1];
            sendData[0] = (byte)type;
            Array.Copy(code, 0, sendData, 1, code.Length);
            using (UdpClient udp = new UdpClient())
            {
                // Waits at most 3 s for the server, as a missing answer means no receiver.
                udp.Client.ReceiveTimeout = 3000;
                try
                {
                    udp.Send(sendData, sendData.Length, serverIp, port);
                    IPEndPoint remote = null;
                    byte[] result = udp.Receive(ref remote);
                    if (result.Length >= 2 && result[0] == (byte)type && result.Length - 2 >= result[1])
                    {
                        DeviceName = Encoding.UTF8.GetString(result, 2, result[1]);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogMsg("查询服务器无应答：" + ex.Message);
                }
            }
        }
    }
}
