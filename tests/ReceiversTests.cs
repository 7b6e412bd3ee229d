/*
 * Tests receiver discovery and name lookup against a two-line receivers file. Broadcasting reports
 * each line through DEVICE_FOUND and the shared device buffer, and a six-digit code finds a name
 * through ReceiversServer's query port. GetDeviceName gives an empty name on short, overlong or
 * missing replies. Each test sets the static SettingValues it depends on before calling.
 */
using MelraLin.Other.DLLOperate;
using MelraLin.Other.LocalShootValue;
using QClientS;
using Receivers;
using sixPINCode;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace SelbeLix.Tests
{
    public class ReceiversTests
    {
        internal static string ReceiversFile()
        {
            string file = Path.GetTempFileName();
            // Each line holds address, name, version and the six-digit code, then one more field,
            // which is empty in the first line.
            File.WriteAllLines(file, new[] { "127.0.0.2,Living room,2.1.0,123456,", "127.0.0.3,Office,2.2.0,654321,secret" });
            return file;
        }

        [Fact]
        public void BroadcastingHandsBackEachReceiverThroughTheDeviceBuffer()
        {
            System.Environment.SetEnvironmentVariable("CLIENTDLL_RECEIVERS", ReceiversFile());
            List<FinderDeviceData> found = new List<FinderDeviceData>();
            // The buffer is copied inside the callback, as msgCP does, because every DEVICE_FOUND
            // reuses g_device_IntPtr.
            QClientSOperation.msg = (type, para_1, para_2) =>
            {
                if (type == (uint)CastMessage.DEVICE_FOUND)
                    found.Add(QClientSOperation.IntPtrToStruct<FinderDeviceData>(CastValues.g_device_IntPtr));
            };

            QClientSOperation.Init_Connection("127.0.0.1", 10022, 0, true, true);
            SOperation.ClientDllAPI_DeviceFinder_StartOrStop_Broadcasting(true);

            // The asserts follow the call with no wait, so both DEVICE_FOUND messages must arrive
            // during the call, in file order.
            Assert.Equal(new[] { "127.0.0.2", "127.0.0.3" }, found.Select(d => d.ipAddr));
            Assert.Equal(new[] { "Living room", "Office" }, found.Select(d => d.deviceName));
            Assert.Equal(new[] { "2.1.0", "2.2.0" }, found.Select(d => d.deviceVersion));
            SOperation.ClientDllAPI_Destroy();
        }

        [Fact]
        public void SixDigitCodeGivesTheReceiversNameThroughTheQueryServer()
        {
            using (ReceiversServer server = new ReceiversServer(ReceiversFile(), "127.0.0.1", 0))
            {
                SettingValues.Cross_Server_IP = "127.0.0.1";
                SettingValues.Cross_Port = server.QueryPort;
                SettingValues.PinCode6 = "123456";
                SettingValues.isSixPINCode = true;

                Assert.Equal("Living room", DLLer.GetDeviceName());
                // GetDeviceName clears isSixPINCode after using the code.
                Assert.False(SettingValues.isSixPINCode);

                // A code that no line holds leaves DeviceName empty.
                new getIP().getIPFromServer("999999", "127.0.0.1", 1, server.QueryPort);
                Assert.Equal(string.Empty, getIP.DeviceName);
            }
        }

        /// <summary>
        /// Answers one request at address:11105 with the given reply.
        /// </summary>
        private static string AskReceiverAnsweringWith(string address, byte[] reply)
        {
            // Any 127.x.x.x address reaches loopback, so each fake receiver binds the data port on
            // its own address.
            using (UdpClient receiver = new UdpClient(new IPEndPoint(IPAddress.Parse(address), ReceiversServer.DATAPORT)))
            {
                Thread answer = new Thread(() =>
                {
                    IPEndPoint remote = null;
                    receiver.Receive(ref remote);
                    receiver.Send(reply, reply.Length, remote);
                });
                answer.Start();
                // Both flags are cleared so GetDeviceName takes the direct-address path to
                // IP_NowConnected.
                SettingValues.isSixPINCode = false;
                SettingValues.throughSixPinCode = false;
                SettingValues.IP_NowConnected = address;
                string name = DLLer.GetDeviceName();
                // The thread is joined before the using block ends, so the socket stays open until
                // the reply is sent.
                answer.Join();
                return name;
            }
        }

        [Fact]
        public void DeviceNameReplyRules()
        {
            using (new ReceiversServer(ReceiversFile(), "127.0.0.1", 0))
            {
                SettingValues.isSixPINCode = false;
                SettingValues.throughSixPinCode = false;
                SettingValues.IP_NowConnected = "127.0.0.3";
                Assert.Equal("Office", DLLer.GetDeviceName());
            }
            // Only the type byte; a name length past the reply; an info length past the reply.
            Assert.Equal(string.Empty, AskReceiverAnsweringWith("127.0.0.9", new byte[] { 1 }));
            // Name length 5, with only two bytes after it.
            Assert.Equal(string.Empty, AskReceiverAnsweringWith("127.0.0.9", new byte[] { 1, 5, 65, 66 }));
            // One name byte, then the info-length bytes 9,0,0,0 with only one byte after them.
            Assert.Equal(string.Empty, AskReceiverAnsweringWith("127.0.0.9", new byte[] { 1, 1, 65, 9, 0, 0, 0, 66 }));

            // A receiver that never answers: the name is given up, not waited for.
            using (new UdpClient(new IPEndPoint(IPAddress.Parse("127.0.0.9"), ReceiversServer.DATAPORT)))
            {
                SettingValues.IP_NowConnected = "127.0.0.9";
                string name = null;
                Thread ask = new Thread(() => name = DLLer.GetDeviceName()) { IsBackground = true };
                ask.Start();
                // Ten seconds bounds the wait, and the join returning true shows GetDeviceName
                // gives up on its own.
                Assert.True(ask.Join(10000));
                Assert.Equal(string.Empty, name);
            }

            SettingValues.IP_NowConnected = "not an address";
            // An address that does not parse gives this fixed text instead of an empty string.
            Assert.Equal("No Device Information...", DLLer.GetDeviceName());
        }
    }
}
