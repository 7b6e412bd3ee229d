/*
 * Saves and restores the user's casting settings through DataBank. WriteInfo writes eleven values
 * as text in a fixed order, and ReadInfo reads them back in that same order into SettingValues and
 * PageValues, so the two lists must change together. ReadInfo turns each text back into a setting
 * and falls back to a default when the text is empty or unexpected, so a missing or partial entry
 * still gives a usable value. DLLer.InitDLL calls ReadInfo before it opens the connection.
 */
using MelraLin.Other.AllEnum;
using MelraLin.Other.LocalShootValue;
using QClientS;
using RecordInformation;
using System;
using System.Windows;

namespace MelraLin.Other.FileOperation
{
    class FileOperate
    {
        public static void WriteInfo()
        {
            // The page flag is stored as the text of whether the remembered page is the PIN-code
            // page, and ReadInfo compares it with true.ToString().
            Logger.LogMsg.PLog("FileOperate操作写");
            
            //存储当前配置
            DataBank.WriteIntoFile(SettingValues.Cross_Server_IP, SettingValues.Cross_Port.ToString(),
                SettingValues.EncodingAlgorithm_X264_OR_OpenH264.ToString(), SettingValues.EncodingAlgorithm_Auto.ToString(),
                SettingValues.ExtendScreen.ToString(), SettingValues.SoundTranslationStatus.ToString(), SettingValues.MouseAccelerateStatus.ToString(),
                SettingValues.PinCode6,SettingValues.PinCode8,(PageValues.ShootOrIndex is View.PinCode.PinCodePage).ToString(), SettingValues.Record_ConnectOrShooting.ToString());
        }

        public static void ReadInfo()
        {
            // Every field starts empty, so any value that DataBank leaves untouched falls into the
            // fallback branch below.
            string serverIp = "", port = "", encoding = "", autoEncoding = "", extendScreen = "", soundTranslation = "", mouseAccelerate = "", pinCode6 = "", pinCode8 = "", isPinCodePage = "",connectOrShooting = "";

            try
            {
                DataBank.ReadFile(ref serverIp, ref port, ref encoding, ref autoEncoding, ref extendScreen
                    , ref soundTranslation, ref mouseAccelerate,ref pinCode6,ref pinCode8,ref isPinCodePage,ref connectOrShooting);
            }
            catch {
                // If reading fails, no setting is changed and the current values stay in place.
                return;
            }
  
            // An empty stored address falls back to the built-in server name.
            if (serverIp == string.Empty) {
                SettingValues.Cross_Server_IP = "cast-server.example";
            }
            else
            {
                SettingValues.Cross_Server_IP = serverIp;
            }
            // TryParse writes 0 on failure, so the port is set to the default afterwards.
            if (!int.TryParse(port, out SettingValues.Cross_Port)) {
                SettingValues.Cross_Port = CastValues.Cross_Port;
            }
            // Anything other than the exact X264 name, including an empty string, becomes
            // OpenH264.
            if (encoding.Equals(EncodingAlgorithm.X264.ToString()))
            {
                Logger.LogMsg.PLog(encoding + "当前为X264：" + EncodingAlgorithm.X264.ToString());
                SettingValues.EncodingAlgorithm_X264_OR_OpenH264 = EncodingAlgorithm.X264;
            }
            else
            {
                Logger.LogMsg.PLog(encoding + "当前为OpenH264" + EncodingAlgorithm.X264.ToString());
                SettingValues.EncodingAlgorithm_X264_OR_OpenH264 = EncodingAlgorithm.OPENH264;
            }
            // Only the exact YES text turns on auto encoding; anything else gives NO.
            if (autoEncoding.Equals(EncodingAlgorithm_Auto.YES.ToString()))
            {
                SettingValues.EncodingAlgorithm_Auto = EncodingAlgorithm_Auto.YES;
            }
            else
            {
                SettingValues.EncodingAlgorithm_Auto = EncodingAlgorithm_Auto.NO;
            }
            // Only the text "1" selects the extended screen; any other text, including an empty
            // one, selects MAIN.
            if (extendScreen.Equals(1.ToString()))
            {
                Logger.LogMsg.PLog("当前为扩展屏");
                SettingValues.ExtendScreen = (int)ExtendScreenMode.EXTEND;
            }
            else
            {
                Logger.LogMsg.PLog("当前为主屏");
                SettingValues.ExtendScreen = (int)ExtendScreenMode.MAIN;
            }
            // Both toggles default to on: only the exact False text turns one off, so an empty
            // field leaves it true.
            if (soundTranslation.Equals(false.ToString()))
            {
                SettingValues.SoundTranslationStatus = false;
            }
            else
            {
                SettingValues.SoundTranslationStatus = true;
            }
            if (mouseAccelerate.Equals(false.ToString()))
            {
                SettingValues.MouseAccelerateStatus = false;
            }
            else
            {
                SettingValues.MouseAccelerateStatus = true;
            }
            // A stored code of the wrong length, including an empty one, is cleared rather than
            // kept.
            if (pinCode6.Length != 6) {
                SettingValues.PinCode6 = string.Empty;
            }
            else {
                SettingValues.PinCode6 = pinCode6;
            }
            if (pinCode8.Length != 8) {
                SettingValues.PinCode8 = string.Empty;
            }
            else {
                SettingValues.PinCode8 = pinCode8;
            }
            // Restores the page the app opens to; any text other than True gives the devices
            // connection page.
            if (isPinCodePage.Equals(true.ToString()))
            {
                PageValues.ShootOrIndex = View.PinCode.PinCodePage.GetPinCodePage();
            }
            else {
                PageValues.ShootOrIndex = View.PinCode.DevicesConnectionPage.GetDevicesConnectionPage();
            }
            // The live mode and its recorded copy get the same value, and WriteInfo saves only the
            // recorded copy.
            if (connectOrShooting.Equals(1.ToString()))
            {
                Logger.LogMsg.PLog("当前自动连接投屏：已选择");
                SettingValues.Record_ConnectOrShooting = (int)SettingsPageConnectOrShooting.Shooting;
                SettingValues.ConnectOrShooting = (int)SettingsPageConnectOrShooting.Shooting;
            }
            else
            {
                Logger.LogMsg.PLog("当前自动连接投屏：未选择");
                SettingValues.Record_ConnectOrShooting = (int)SettingsPageConnectOrShooting.Connect;
                SettingValues.ConnectOrShooting = (int)SettingsPageConnectOrShooting.Connect;
            }   
        }
    }
}
