/*
 * Single shared page shown when not casting. One button marks the screen-button setting and
 * forwards a click to the native sender. The other button asks the native client for reverse
 * mirroring.
 */
using MelraLin.Other;
using LocalShootValue = MelraLin.Other.LocalShootValue;
using MelraLin.Other.Logger;
using QClientS;
using System.Windows;
using System.Windows.Controls;

namespace MelraLin.View.Function
{
    /// <summary>
    /// UnShootContent.xaml 的交互逻辑
    /// </summary>
    public partial class UnShootContent : Page
    {

        /// <summary>
        /// 单例模式
        /// </summary>
        private static UnShootContent UnShootContentInstance = new UnShootContent();
        public static UnShootContent GetUnShootContent()
        {
            return UnShootContentInstance;
        }


        private UnShootContent()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // isScreenButton is set before the click is forwarded, so the flag is already in the
            // settings when the sender handles the click.
            LocalShootValue.SettingValues.isScreenButton = true;
            // This only logs the current mode; any value other than MAIN is logged as the extended
            // screen.
            if (LocalShootValue.SettingValues.ExtendScreen == (int)ExtendScreenMode.MAIN) LogMsg.PLog("============\nExtend值为主屏\n=============");
            else LogMsg.PLog("============\nExtend值为扩展屏\n=============");
            SOperation.ClientDllAPI_AVDataSender_Click();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            LogMsg.PLog("开启反镜像");
            SOperation.ClientDllAPI_RequestRevMirror();
        }
    }
}
