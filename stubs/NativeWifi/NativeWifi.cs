// Stand-in for the managed Wi-Fi wrapper (namespace NativeWifi) that QClientS.WiFiManager uses.
// The real wrapper talks to the OS's wireless interface; no registry serves it, so this plain
// stand-in holds only the members WiFiManager calls and reports no wireless interface.
namespace NativeWifi
{
    public static class Wlan
    {
        public enum WlanInterfaceState
        {
            NotReady, Connected, AdHocNetworkFormed, Disconnecting, Disconnected, Associating, Discovering, Authenticating
        }

        public struct WlanAvailableNetwork
        {
        }

        public struct WlanConnectionAttributes
        {
            public WlanInterfaceState isState;
            public string profileName;
        }
    }

    public class WlanClient
    {
        /// <summary>
        /// No wireless interface on this stand-in.
        /// </summary>
        public WlanInterface[] Interfaces
        {
            get { return new WlanInterface[0]; }
        }

        public class WlanInterface
        {
            public Wlan.WlanInterfaceState InterfaceState
            {
                get { return Wlan.WlanInterfaceState.Disconnected; }
            }

            public Wlan.WlanConnectionAttributes CurrentConnection
            {
                get { return new Wlan.WlanConnectionAttributes(); }
            }

            public Wlan.WlanAvailableNetwork[] GetAvailableNetworkList(int flags)
            {
                return new Wlan.WlanAvailableNetwork[0];
            }
        }
    }
}
