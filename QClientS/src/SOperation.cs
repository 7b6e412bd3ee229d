/*
 * Declares the managed entry points into ClientDLL.dll, grouped into query server, broadcast
 * discovery, sender and common calls. Every import uses the cdecl convention and returns void. Any
 * data coming back to managed code must therefore travel through an out buffer, a pointer such as
 * the device block handed to the finder, or the MsgCenterProcess callback registered by
 * ClientDllAPI_Init. QClientSOperation.Init_Connection shows the start-up order: ClientDllAPI_Init
 * first, then DeviceFinder, AVDataSender and QueryServer initialization.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace QClientS
{
    /// <summary>
    /// 该类是与ClientDLL.dll 接口类，详细解释请主查看dll文档
    /// </summary>
    public class SOperation
    {
        #region "Query" server 查询服务器接口
        /// <summary>
        /// No CharSet is given, so string arguments here and below are marshalled as
        /// null-terminated ANSI copies.
        /// </summary>
        [DllImport("ClientDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClientDllAPI_QueryServer_Init(string QuerySrvIP, int QuerySrvPort);

        [DllImport("ClientDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClientDllAPI_QueryServer_Start2Query(string pincode);

        [DllImport("ClientDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClientDllAPI_QueryServer_ReleaseQuery();

        /// <summary>
        /// localip is a single byte, the same type that getByte returns and that
        /// FinderDeviceData.localIp holds.
        /// </summary>
        [DllImport("ClientDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClientDllAPI_QueryServer_ConnectFindedDstDev(byte localip, int RevmOrMirrorOrConnectOnly);
        #endregion

        #region "Discoverer broadcast" 广播发现接口
        /// <summary>
        /// Init_Connection passes IntPtr.Zero for listWnd and the unmanaged copy of
        /// CastValues.g_device for pdevice; that block can be read back with
        /// QClientSOperation.IntPtrToStruct.
        /// </summary>
        [DllImport("ClientDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClientDllAPI_DeviceFinder_Init(IntPtr listWnd, IntPtr pdevice);

        /// <summary>
        /// A bool parameter without MarshalAs travels as a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport("ClientDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClientDllAPI_DeviceFinder_StartOrStop_Broadcasting(bool start_or_stop);
        
        [DllImport("ClientDLL.dll", CallingConvention=CallingConvention.Cdecl)]
        public static extern void ClientDllAPI_DeviceFinder_DetectingDstDevice(string DstDeviceIP);
        #endregion

        #region "AVDataSender"  投屏发送端接口
        [DllImport("ClientDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClientDllAPI_AVDataSender_Init();

        [DllImport("ClientDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClientDllAPI_AVDataSender_ConnectFindedDstDev(int RevmOrMirrorOrConnectOnly);

        [DllImport("ClientDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClientDllAPI_AVDataSender_StopConnecting();

        [DllImport("ClientDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClientDllAPI_AVDataSender_CaptureScreen(int extendscreen);

        [DllImport("ClientDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClientDllAPI_AVDataSender_CursorAcc(bool CursorAcc);

        [DllImport("ClientDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClientDllAPI_AVDataSender_TransmitAudio(bool TransmitAudio);//是否 发送声音

        [DllImport("ClientDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClientDllAPI_AVDataSender_EncodeType(int type, bool autoOrnot);

        /// <summary>
        /// Native code fills ver; a StringBuilder is passed as a buffer sized from its capacity, so
        /// callers size it first, as CastValues does with 255. Init_Connection passes false for the
        /// library version and true for the receiver version.
        /// </summary>
        [DllImport("ClientDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClientDllAPI_AVDataSender_GetVersion([Out] StringBuilder ver, bool type);
        /// <summary>
        /// This attribute still applies to MirroringThenRestart below; the blank line does not
        /// separate them.
        /// </summary>
        [DllImport("ClientDLL.dll", CallingConvention = CallingConvention.Cdecl)]

        public static extern void ClientDllAPI_AVDataSender_MirroringThenRestart();

        [DllImport("ClientDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClientDllAPI_AVDataSender_Enlarge();

        [DllImport("ClientDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClientDllAPI_AVDataSender_RequestAuthenticate(string cPsw);

        [DllImport("ClientDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClientDllAPI_AVDataSender_Start_CaptureEncodeSend();

        [DllImport("ClientDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClientDllAPI_AVDataSender_Stop_CaptureEncodeSend();

        [DllImport("ClientDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClientDllAPI_AVDataSender_Click();

        [DllImport("ClientDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClientDllAPI_AVDataSender_ReSend();

        [DllImport("ClientDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClientDllAPI_RequestRevMirror();

        /// <summary>
        /// callback is a raw pointer, so a caller with a delegate converts it with
        /// Marshal.GetFunctionPointerForDelegate and keeps that delegate referenced while native
        /// code may call it.
        /// </summary>
        [DllImport("ClientDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClientDllAPI_AVDataSender_PrepareRevM(IntPtr RevMDlgIntPtr, IntPtr callback);

        [DllImport("ClientDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClientDllAPI_AVDataSender_StopRevM();

        [DllImport("ClientDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClientDllAPI_ClickRevPoint(int dx, int dy, int winWidth, int winHeight, int pos);
        #endregion

        #region "common" 通用接口，全局设置
        /// <summary>
        /// The delegate becomes a function pointer for this call, but the marshaller does not keep
        /// it alive; QClientSOperation therefore stores it in a static field.
        /// </summary>
        [DllImport("ClientDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClientDllAPI_Init(MsgCenterProcess msg);

        [DllImport("ClientDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClientDllAPI_Destroy();

        /// <summary>
        /// Marked cdecl to match the imports; each call brings one type and two parameter values as
        /// 32-bit unsigned integers.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void MsgCenterProcess(uint type, uint para_1, uint para_2);
        #endregion
    }
}
