using System.Runtime.InteropServices;

namespace QClientS
{
    /// <summary>
    /// 该结构体存储投射接收设备
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct FinderDeviceData
    {
        /* 端末ＩＰ */
        public byte localIp;

        /* 付機ＩＰ */
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string ipAddr;

        /* 装置名 */
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 48)]
        public string deviceName;

        /* 装装置のバージョン */
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string deviceVersion;//保存应用程序的版本

        /* 투사여부 */
        public bool canbefilled;
    }
}
