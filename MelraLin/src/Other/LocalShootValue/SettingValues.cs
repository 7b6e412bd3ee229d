/*
 * Holds the application's shared state in static fields that many classes read and write directly.
 * PageValues keeps the remembered start page and the page flags. SettingValues keeps the encoder,
 * server, screen and toggle settings that FileOperate saves and restores, and the
 * connect-or-shooting mode that FunctionHomePagePresenter reads. It also keeps the six-digit code
 * and the flags that SixCodesInputTextPresenter sets and DLLer.GetDeviceName consumes.
 */
using MelraLin.Other.AllEnum;
using MelraLin.View;
using QClientS;
using System;
using System.Collections.ObjectModel;

namespace MelraLin.Other.LocalShootValue
{
    class PageValues
    {
        public static Home home;
        /// <summary>
        /// Set by FileOperate.ReadInfo and by SixCodesInputTextPresenter to either the PIN-code
        /// page or the devices connection page.
        /// </summary>
        public static System.Windows.Controls.Page ShootOrIndex;

        /// <summary>
        /// 是否处于投屏页面
        /// </summary>
        public static bool isInFunctionPage = false;
    }
    class SettingValues
    {
        public delegate void sendNumber(string codeNumber);
        /// <summary>
        /// A static slot for a code-sending callback; it is null until something assigns it.
        /// </summary>
        public static sendNumber send_event;

        #region 设置页面
        //准备设置的值：投屏服务器，服务器端口，压缩方式X264，压缩方式OpenH264，投屏方式A，投屏方式B,声音翻译，鼠标加速
        public static QClientS.EncodingAlgorithm EncodingAlgorithm_X264_OR_OpenH264 = QClientS.EncodingAlgorithm.OPENH264;
        /// <summary>
        /// NO is what makes the encoder choice fixed in
        /// EncodingAndCrossPresenter.ChangeViewCheckBox.
        /// </summary>
        public static QClientS.EncodingAlgorithm_Auto EncodingAlgorithm_Auto = QClientS.EncodingAlgorithm_Auto.NO;
        #endregion

        #region IP和端口
        /// <summary>
        /// The target of DLLer.GetDeviceName's UDP request; any value that is not a parsable IP
        /// address makes that method return a placeholder text.
        /// </summary>
        public static string IP_NowConnected = string.Empty;


        /// <summary>
        /// Both start from the CastValues defaults, and FileOperate.ReadInfo overwrites them from
        /// the stored file.
        /// </summary>
        public static string Cross_Server_IP = CastValues.Cross_Server_IP;
        public static int Cross_Port = CastValues.Cross_Port;
        #endregion

        #region 投屏设置
        /// <summary>
        /// 1为延伸屏,0为其他
        /// </summary>
        public static int ExtendScreen = (int)ExtendScreenMode.EXTEND;
        /// <summary>
        /// 鼠标加速状态
        /// </summary>
        public static bool MouseAccelerateStatus = true;
        /// <summary>
        /// 声音翻译状态
        /// </summary>
        public static bool SoundTranslationStatus = true;

        #endregion
        #region 投屏连接js方式
        //记录当前投屏方式
        public static int ConnectOrShooting = (int)SettingsPageConnectOrShooting.Connect;

        /// <summary>
        /// The value that FileOperate writes to disk; ReadInfo sets this field and
        /// ConnectOrShooting to the same value.
        /// </summary>
        public static int Record_ConnectOrShooting = (int)SettingsPageConnectOrShooting.Connect;
        /// <summary>
        /// 投屏窗口句柄
        /// </summary>
        public static IntPtr RevScreen = IntPtr.Zero;
        /// <summary>
        /// 设置投屏窗口出去任务栏不可见
        /// </summary>
        public static IntPtr RevScreenWinform = IntPtr.Zero;
        #endregion

        #region 连接方式
        /// <summary>
        /// 六位投屏码
        /// </summary>
        public static string PinCode6 = string.Empty;
        /// <summary>
        /// 八位投屏码
        /// </summary>
        public static string PinCode8 = string.Empty;
        /// <summary>
        /// 存储搜索到的投屏设备
        /// </summary>
        public static ObservableCollection<DeviceItem> m_deviceList = new ObservableCollection<DeviceItem>();

        public static int NowCodeContent = 6;

        /// <summary>
        /// 判断是否使用键盘输入
        /// </summary>
        public static bool isScreenButton = false;
        /// <summary>
        /// 是否键盘输入正确
        /// </summary>
        public static bool isCorrectScreenKey = false;

        /// <summary>
        /// 是否通过6位PinCode连接成功
        /// </summary>
        public static bool isSixPINCode = false;
        /// <summary>
        /// 输入的是否是6位PinCode
        /// </summary>
        public static bool throughSixPinCode = false;
        #endregion
    }
}
