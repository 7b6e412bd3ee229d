/*
 * Describes one found device with a byte field, an address text, a name and a version string.
 */
using MelraLin.Other.Logger;
using RecordInformation;

namespace MelraLin.Other.LocalShootValue
{
    class DeviceItem
    {
        public byte localIp { get; set; }
        public string ipAddr { get; set; }

        public string deviceName { get; set; }

        public string deviceVersion { get; set; }
      
    }
}
