/*
 * Holds process-wide values shared by the casting code: the data port, record file names, the
 * query server address and port, and static buffers and device state that QClientSOperation fills
 * and hands to the native library.
 */
using System;

namespace QClientS
{
    public class CastValues
    {
        /// <summary>
        /// 程序中使用常量
        /// </summary>
        public const int DATAPORT = 11105;

        /// <summary>
        /// The 255 capacity is the buffer size that ClientDllAPI_AVDataSender_GetVersion can write
        /// into.
        /// </summary>
        public static System.Text.StringBuilder Version_DLL = new System.Text.StringBuilder(255);//dll文件的版本
        public static System.Text.StringBuilder Version_Receive = new System.Text.StringBuilder(255);//接收端的版本

        public const string RecordPinCode = "PinCodeRecord.txt";//识别码页面切换的记录文件
        public const string RecordEncodeSet = "EncodeSetRecord.txt";//编码方式记录文件
        public const string RecordServer = "ConfigRecord.txt";//服务器的记录文件
        public const string RecordFunction = "FunctionRecord.txt";//开关的记录文件

        public static string Cross_Server_IP = "query.screencast.example";//查询服务器IP
        public static int Cross_Port = 10022;//连接服务器的端口号
        public static FinderDeviceData g_device = new FinderDeviceData(); //存储投射接收设备
        public static IntPtr g_device_IntPtr = IntPtr.Zero; //指向接收设备内存地址
    }
}
