/*
 * Keeps a WPF TextBlock showing the current network. It shows a WiFi profile name when online with
 * a connected WLAN interface, a caller-given local-connection text when online without WiFi, and a
 * caller-given no-network text otherwise. StartWifiManager fills the TextBlock once and starts a
 * DispatcherTimer whose ticks run GetWifiNameUpdate, which uses wifiReConnectCount and the timer
 * interval to pace retries while offline. Static helpers serve the casting side: getByte takes the
 * last octet of an adapter address from WMI, and getDeviceIP decodes a numeric code into a
 * candidate address for each local IPv4 address and confirms it with a UDP probe.
 */
using NativeWifi;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Management;
using System.Net.Sockets;
using System.Net;

namespace QClientS
{
    ///<summary>
    /// 和wifi打交道的方法（搜索不到wifi且可以上网的话，会显示传入的本地连接名字）
    ///</summary>
    public class WiFiManager
    {
        //textblock和xaml传值进来的三个变量
        private TextBlock wifiTextBlock; //textblock传递进来了
        string DynamicConnectName; //没有wifi显示
        /// <summary>
        /// This also works as a marker: while the TextBlock shows this text, GetWifiNameUpdate
        /// keeps treating the state as offline.
        /// </summary>
        string DynamicNullName;  //无网络显示

        //IP地址和网络连接状态映射
        [DllImport("wininet")]
        private extern static bool InternetGetConnectedState(
        out int connectionDescription,
        int reservedValue);

        //找到wifi连接
        private static string GetCurrentConnection()
        {
            WlanClient wc = new WlanClient();
            // Returns the profile name of the first interface that reports itself connected. An
            // interface whose available-network list is empty is skipped, and the inner test does
            // not depend on the listed network.
            foreach (WlanClient.WlanInterface wlanIface in wc.Interfaces)
            {
                Wlan.WlanAvailableNetwork[] networks = wlanIface.GetAvailableNetworkList(0);
                foreach (Wlan.WlanAvailableNetwork network in networks)
                {
                    if (wlanIface.InterfaceState == Wlan.WlanInterfaceState.Connected && wlanIface.CurrentConnection.isState == Wlan.WlanInterfaceState.Connected)
                    {
                        return wlanIface.CurrentConnection.profileName;
                    }
                }
            }
            return string.Empty;
        }

        //获取WIFI名
        public static string GetWifiName()
        {
            int Description = 0;
            // Only the return value decides whether the machine is online; the connection flags in
            // Description are not read.
            bool state = InternetGetConnectedState(out Description, 0);
            if (state)//有ip
            {
                // When WiFi is connected, GetCurrentConnection runs a second WLAN query to get the
                // returned name; when offline the result is an empty string rather than "local".
                if (GetCurrentConnection().Equals(string.Empty))
                {
                    return "local";
                }
                else
                {
                    return GetCurrentConnection();
                }
            }
            else
            {
                return "";
            }
        }

        //第一个构造函数
        public WiFiManager(TextBlock textBlock, string DynamicLocal, string DynamicClose)
        {
            wifiTextBlock = textBlock;
            DynamicConnectName = DynamicLocal;
            DynamicNullName = DynamicClose;
        }

       
        //给textblock传值，用dispatcher切换到主线程进行传值
        void SetTextBlockText(string text)
        {
            // Invoke runs synchronously on the TextBlock's dispatcher thread, so this can be
            // called from any thread and returns once the text is set.
            wifiTextBlock.Dispatcher.Invoke(new Action(() =>
            {
                wifiTextBlock.Text = text;
            }));
        }

        /// <summary>
        /// Counts quick offline retries; GetWifiNameUpdate resets it at five, and
        /// GetWifiNameInitial resets it whenever a connection is found.
        /// </summary>
        int wifiReConnectCount = 0;

        //打开程序时初始化wifiname的函数
        public void GetWifiNameInitial()
        {
            int Description = 0;
            bool state = InternetGetConnectedState(out Description, 0);
            if (state)//有ip
            {
                wifiReConnectCount = 0;//每次到达有网时，将网络重连计数清零
                if (GetCurrentConnection().Equals(string.Empty))//找不到wifi
                {
                    SetTextBlockText(DynamicConnectName);
                }
                else
                {
                    SetTextBlockText(GetCurrentConnection());
                }
            }
            else//无内网IP
            {
                SetTextBlockText(DynamicNullName);
            }
        }
        //wifiname更新的方法
        private void GetWifiNameUpdate()
        {
            int Description = 0;//查询wifi标志位，
            // This runs only when offline or when the previous check left the no-network text;
            // when online and already showing a name, a tick changes neither the text nor the
            // interval.
            if (!InternetGetConnectedState(out Description, 0) || wifiTextBlock.Text.Equals(DynamicNullName))//无ip显示wifi
            {
                Logger.LogMsg("当前无连接");
                // After five quick retries, 300 ms apart, it waits 3 s once and starts counting
                // again. The waits are the timer's interval, so the dispatcher thread never sleeps.
                if (wifiReConnectCount >= 5)
                {
                    Logger.LogMsg("进入3秒等待");
                    wifiTimer.Interval = TimeSpan.FromSeconds(3);
                    wifiReConnectCount = 0;
                }
                else
                {
                    // If the connection is back, this call resets the count and shows the name, so
                    // the next tick skips the branch. For example, the count goes from 0 to 1 and
                    // the interval stays at 300 ms.
                    GetWifiNameInitial();
                    wifiReConnectCount++;
                    wifiTimer.Interval = TimeSpan.FromMilliseconds(300);
                }
            }
        }

        //wifi查询定时器
        DispatcherTimer wifiTimer = null; //wifi查询定时器

        //程序打开时wifi初始化函数
        public void StartWifiManager()
        {
            GetWifiNameInitial();
            // The timer and its Tick handler are set up only once, so repeated calls refresh the
            // text and restart the timer without adding handlers.
            if (wifiTimer == null)
            {
                // DispatcherTimer uses the calling thread's dispatcher, so Tick fires only if
                // StartWifiManager runs on a thread with a running dispatcher loop, such as the UI
                // thread.
                wifiTimer = new DispatcherTimer();
                // The refresh interval is 3 seconds; while offline GetWifiNameUpdate shortens it
                // for its quick retries.
                wifiTimer.Interval = new TimeSpan(0, 0, 3);  //这里能更改wifi刷新状态时间
                wifiTimer.Tick += wifiEvent;
            }
            StartWifiTimer();
        }

        //定时器函数
        private void wifiEvent(object sender, EventArgs e)
        {
            GetWifiNameUpdate();
        }

        //关定时器
        public void StopWifiTimer()
        {
            // wifiTimer is created in StartWifiManager; calling this method before that
            // dereferences null.
            if (wifiTimer.IsEnabled)
            {
                wifiTimer.Stop();
            }
        }

        //开定时器
        private void StartWifiTimer()
        {
            if (!wifiTimer.IsEnabled)
            {
                wifiTimer.Start();
            }
        }


        /// <summary>
        /// 找第四段IP地址
        /// </summary>
        public static byte getByte()
        {
            byte ip_lastbyte = 0;
            try
            {
                // Uses the fourth octet of the last IP-enabled adapter address; a non-IPv4 address
                // or an empty result makes the parse throw, and the result stays 0.
                ip_lastbyte = (byte)int.Parse(getIp().Split('.')[3]);
            }
            catch
            {
            }
            return ip_lastbyte;
        }

        /// <summary>
        /// 获取电脑ip
        /// </summary>
        private static string getIp()
        {
            string ip = "";
            ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection moc = mc.GetInstances();

            // Every IP-enabled adapter overwrites ip, so the last one in WMI order wins, and its
            // first listed address may be IPv6.
            foreach (ManagementObject mo in moc)
            {
                //IPEnabled  
                if ((bool)mo["IPEnabled"] == true)
                {
                    string[] ipArr = (string[])mo["IPAddress"];
                    if (ipArr.Length > 0)
                    {
                        ip = ipArr[0];
                        Logger.LogMsg("当前IP：" + ip);
                    }
                }
            }
            return ip;
        }
        /// <summary>
        /// Tries each local IPv4 address in turn. It returns the first decoded address that answers
        /// the probe, an empty string if none answers, or null when GetIP finds no address.
        /// </summary>
        public static string getDeviceIP(string ECode)
        {
            string result = null;
            List<string> ipList = GetIP();
            foreach (string currip in ipList)
            {
                Logger.LogMsg("此时检查的ip：" + currip);
                try
                {
                    string ipFormat = currip.Split('.')[0] + "." + currip.Split('.')[1];
                    int ip3dig = int.Parse(ECode.Substring(0, 2));
                    int ip4_1dig = int.Parse(ECode.Substring(2, 3));
                    int ip4_2dig = int.Parse(ECode.Substring(5, 3));
                    result = ipFormat + "." + (ip4_1dig ^ ip3dig) + "." + (ip4_2dig ^ ip3dig);
                    Logger.LogMsg("==变化后的ip：==" + result);
                    if (testIPForShooting(currip, result))
                    {
                        break;
                    }
                    result = String.Empty;
                }
                catch
                {
                    // A short or non-numeric ECode, or a socket failure inside the probe, lands
                    // here, and the loop moves on to the next address.
                    result = String.Empty;
                }
            }
            Logger.LogMsg("测试结果出来 <--> " + result);
            return result;
        }
        private static bool testIPForShooting(string connectedStr,
            string destinationStr)
        {
            Logger.LogMsg("ip测试中，连接ip：" + connectedStr);
            Logger.LogMsg("ip测试中，目的ip：" + destinationStr);
            bool ret = false;
            Logger.LogMsg("开始进行单播测试...");
            // Binding to the local address and DATAPORT ties the probe to one interface; if the
            // port is taken, the constructor throws into getDeviceIP's catch.
            UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Parse(connectedStr), CastValues.DATAPORT));
            Byte[] sendbytes = new Byte[256];
            sendbytes[0] = 21;
            IPEndPoint remote = null;
            udp.Client.ReceiveTimeout = 2000;
            // Up to five tries, each waiting at most 2000 ms for a reply, so a silent target costs
            // about ten seconds.
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    udp.Send(sendbytes, sendbytes.Length, new IPEndPoint(IPAddress.Parse(destinationStr), CastValues.DATAPORT));
                    // The reply is kept apart from the probe, so every try sends byte 21.
                    Byte[] receivebytes = udp.Receive(ref remote);
                    // Success needs a reply whose first byte is 22; a timeout or an empty reply
                    // throws, the exception is swallowed, and the loop tries again.
                    if (receivebytes[0] == 22)
                    {
                        ret = true;
                        break;
                    }
                }
                catch
                {
                }
            }
            udp.Close();
            return ret;
        }
        public static List<string> GetIP()
        {
            List<string> ipList = new List<string>();
            // Resolves this machine's own host name and keeps only the IPv4 addresses, in the
            // order DNS returns them.
            IPHostEntry IpEntry = Dns.GetHostEntry(GetHostName());
            foreach (IPAddress ip in IpEntry.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    ipList.Add(ip.ToString());
                }
            }
            return ipList;
        }

        /// <summary>
        /// 获取本机
        /// </summary>
        private static string GetHostName()
        {
            return Dns.GetHostName();
        }
    }
}
