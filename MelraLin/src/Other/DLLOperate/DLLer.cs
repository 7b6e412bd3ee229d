/*
 * Starts and stops the native casting client and asks a device for its name. InitDLL loads the
 * saved settings through FileOperate.ReadInfo before it opens the connection, so the server
 * address, port, screen mode and toggles it passes come from the stored file.
 * EncodingAndCrossPresenter.RestartDLL calls DestroyDLL and then InitDLL. GetDeviceName either
 * runs the server lookup for a six-digit code or sends a one-byte UDP request to the connected IP
 * and parses the reply.
 */
using MelraLin.Other.LocalShootValue;
using QClientS;
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

using sixPINCode;
using MelraLin.Other.FileOperation;
using MelraLin.Other.Logger;

namespace MelraLin.Other.DLLOperate
{
    public class DLLer
    {
        public static void InitDLL()
        {
            // Must run first, because the connection call below reads the settings that this call
            // fills in.
            FileOperate.ReadInfo();
            QClientS.QClientSOperation.Init_Connection(SettingValues.Cross_Server_IP, SettingValues.Cross_Port,SettingValues.ExtendScreen,SettingValues.MouseAccelerateStatus,SettingValues.SoundTranslationStatus);
        }
      
        public static void DestroyDLL()
        {
            QClientS.SOperation.ClientDllAPI_Destroy();
        }

        /// <summary>
        /// 通过UDP获取远程设备名称
        /// </summary>
        /// <returns></returns>
        public static string GetDeviceName()
        {
            // A six-digit code entry sets this flag. The lookup runs once here and the flag is
            // then cleared, so later calls with throughSixPinCode set only return the name getIP
            // already holds.
            if (SettingValues.isSixPINCode)
            {
                //通过6位PinCode
                getIP ip = new getIP();
                ip.getIPFromServer(SettingValues.PinCode6, SettingValues.Cross_Server_IP, 1, SettingValues.Cross_Port);
                SettingValues.isSixPINCode = false;
                return getIP.DeviceName;
            }
            else if(SettingValues.throughSixPinCode)
            {
                return getIP.DeviceName;
            }
            UdpClient udpc = new UdpClient();
            byte[] SendData = new byte[1024];
            IPAddress remoteServerIPAddress = null;
            // An address that cannot be parsed returns a fixed placeholder text, unlike a missing
            // or short reply, which returns an empty string.
            if (!IPAddress.TryParse(SettingValues.IP_NowConnected, out remoteServerIPAddress) || remoteServerIPAddress == null)
            {
                LogMsg.PLog("不是有效IP");
                udpc.Close();
                return "No Device Information...";
            }
            
            IPEndPoint Target_iep = new IPEndPoint(remoteServerIPAddress, CastValues.DATAPORT);
            SendData[0] = 0x01;     //数据类型 获取远程服务器名称（代码中是设备名称）
            byte[] result = null;
            try
            {
                // A receiver that does not answer within 3 s counts as no reply.
                udpc.Client.ReceiveTimeout = 3000;
                udpc.Send(SendData, SendData.Length, Target_iep);
                result = udpc.Receive(ref Target_iep);
            }
            catch
            {
                LogMsg.PLog("UDP发送失败重试");
            }
            finally
            {
                udpc.Close();
            }
            //不为空则进行解析
            if (result == null || result.Length == 0)
            {
                return string.Empty;
            }  
            
            // The code reads the reply as: byte 0 the type, byte 1 the name length, then the name,
            // then a length byte, three skipped bytes and the info text. For example, a name
            // length of 3 puts the info length at index 5 and the info at index 9. Each bounds
            // check returns an empty string, so a truncated reply does not throw.
            int nPosition = 1;
            if (result.Length <= nPosition)
            {
                return string.Empty;
            }
            int nDeviceNameLength = result[nPosition] & 0xff;
            byte[] DeviceName = new byte[nDeviceNameLength];
            nPosition += 1;
            if (result.Length - nPosition < nDeviceNameLength)
            {
                return string.Empty;
            }
            Array.Copy(result, nPosition, DeviceName, 0, nDeviceNameLength);
            nPosition += nDeviceNameLength;
            if (result.Length <= nPosition)
            {
                return string.Empty;
            }
            int nDeviceInfoLength = result[nPosition];
            byte[] DeviceInfo = new byte[nDeviceInfoLength];
            nPosition += 4;
            if (nPosition > result.Length || result.Length - nPosition < nDeviceInfoLength)
            {
                return string.Empty;
            }
            Array.Copy(result, nPosition, DeviceInfo, 0, nDeviceInfoLength);
            // The result is the info field decoded as UTF-8.
            return Encoding.UTF8.GetString(DeviceInfo);
        }
    }
    
}
