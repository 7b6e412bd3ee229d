/*
 * Starts a native ClientDLL session in a fixed sequence. It registers the message callback and
 * copies the shared device struct into unmanaged memory for the device finder. Then it initializes
 * the sender and the query server, chooses the capture screen, reads the version strings, and
 * applies the cursor and audio options. Generic struct and pointer converters support the copy.
 */
using System;
using System.Runtime.InteropServices;

namespace QClientS
{
    public class QClientSOperation
    {
        /// <summary>
        /// Assign this before Init_Connection; as a static field it keeps the delegate reachable
        /// for native callbacks.
        /// </summary>
        public static SOperation.MsgCenterProcess msg = null;

        public static void Init_Connection(string ip, int port, int extendscreen, bool mouseAccer, bool Audio)
        {
             SOperation.ClientDllAPI_Init(msg);

            CastValues.g_device_IntPtr = StructToIntPtr(CastValues.g_device);

            SOperation.ClientDllAPI_DeviceFinder_Init(IntPtr.Zero, CastValues.g_device_IntPtr);
            SOperation.ClientDllAPI_AVDataSender_Init();
            SOperation.ClientDllAPI_QueryServer_Init(ip, port);
            SOperation.ClientDllAPI_AVDataSender_CaptureScreen(extendscreen);

            Logger.LogMsg("初始化成功");
            GC.KeepAlive(msg);

            GetVersion();//获取版本

            SOperation.ClientDllAPI_AVDataSender_CursorAcc(mouseAccer);
            SOperation.ClientDllAPI_AVDataSender_TransmitAudio(Audio);//是否 发送声音
        }
        private static void GetVersion()
        {
            SOperation.ClientDllAPI_AVDataSender_GetVersion(CastValues.Version_DLL, false);//获取dll的版本
            SOperation.ClientDllAPI_AVDataSender_GetVersion(CastValues.Version_Receive, true);//获取接收端的版本
        }

        //结构体转IntPtr
        public static IntPtr StructToIntPtr<T>(T req) where T : struct
        {
            int size = Marshal.SizeOf(req);
            byte[] bt = new byte[size];
            // For FinderDeviceData the size is 88: 1 + 16 + 48 + 16 = 81 bytes, padded to 84, plus
            // a 4-byte BOOL; the caller owns this block and frees it with Marshal.FreeHGlobal.
            IntPtr structPointer = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(req, structPointer, false);
            Marshal.Copy(structPointer, bt, 0, size);
            return structPointer;
        }

        //IntPtr转结构体
        public static T IntPtrToStruct<T>(IntPtr ptr) where T : struct
        {
            object result = Marshal.PtrToStructure(ptr, typeof(T));
            if (result is T)
            {
                return (T)result;
            }
            return default(T);
        }
    }
}
