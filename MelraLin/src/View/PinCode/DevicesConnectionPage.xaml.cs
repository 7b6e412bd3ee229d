/*
 * A single shared page lists discovered devices and starts casting to the one the user clicks.
 * Loading starts device broadcasting, sets the direct-cast checkbox from the recorded setting and
 * rebinds the list to the emptied shared device list; unloading stops broadcasting. Clicking a
 * device button selects its item, which updates tempDevice through the selection handler.
 * Broadcasting then stops and a detect request goes to that device's IP, with broadcasting
 * restarted if no device is chosen or the request throws. The checkbox updates both setting fields
 * and saves them to file on a background thread.
 */
using MelraLin.Other.FileOperation;
using MelraLin.Other.AllEnum;
using MelraLin.Other.LocalShootValue;
using MelraLin.Other.Logger;
using MelraLin.Presenter.PinCode;
using QClientS;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static MelraLin.Other.LocalShootValue.PageValues;

namespace MelraLin.View.PinCode
{
    /// <summary>
    /// DevicesConnectionPage.xaml 的交互逻辑
    /// </summary>
    public partial class DevicesConnectionPage : Page
    {
        /// <summary>
        /// Written only by listView_SelectionChanged and read by Button_Click, where null means no
        /// device has been chosen yet.
        /// </summary>
        DeviceItem tempDevice = null;

        private DevicesConnectionPage()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Created when the class is first used and handed to every caller, so tempDevice and the
        /// list binding persist between visits to the page.
        /// </summary>
        private static DevicesConnectionPage DevicesConnectionPageInstance = new DevicesConnectionPage();
        public static DevicesConnectionPage GetDevicesConnectionPage()
        {
            return DevicesConnectionPageInstance;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            //开始发送广播信息
            SOperation.ClientDllAPI_DeviceFinder_StartOrStop_Broadcasting(true);

            //查看当前是否要直接投屏
            if (SettingValues.Record_ConnectOrShooting == (int)SettingsPageConnectOrShooting.Connect)
            {
                // If the recorded value matches neither Connect nor Shooting, the checkbox keeps
                // the state it already had.
                ShootingOrConnecting.IsChecked = false;
            }
            else if (SettingValues.Record_ConnectOrShooting == (int)SettingsPageConnectOrShooting.Shooting)
            {
                ShootingOrConnecting.IsChecked = true;
            }
            //直接投屏还是选择投屏
            SettingValues.ConnectOrShooting = SettingValues.Record_ConnectOrShooting;

            SettingValues.m_deviceList.Clear();//进入设备投屏页面，清空扫描到的设备列表
            listView.ItemsSource = SettingValues.m_deviceList;//注意要先清空列表，然后重新使用该语句进行绑定
        }

        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            // Stops the broadcasting started in Page_Loaded, so discovery does not go on while
            // another page is shown.
            SOperation.ClientDllAPI_DeviceFinder_StartOrStop_Broadcasting(false);
        }


        //直接投屏或进入设备选择
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, and an indeterminate (null) value matches neither
            // branch, so the settings stay unchanged but are still written to file below.
            if (ShootingOrConnecting.IsChecked.Equals(true))
            {
                LogMsg.PLog("选中直接投屏");
                SettingValues.ConnectOrShooting = (int)SettingsPageConnectOrShooting.Shooting;
                SettingValues.Record_ConnectOrShooting = (int)SettingsPageConnectOrShooting.Shooting;
            }
            else if (ShootingOrConnecting.IsChecked.Equals(false))
            {
                LogMsg.PLog("未选中直接投屏");
                SettingValues.ConnectOrShooting = (int)SettingsPageConnectOrShooting.Connect;
                SettingValues.Record_ConnectOrShooting = (int)SettingsPageConnectOrShooting.Connect;
            }

            // The file write runs on its own thread, so the click handler returns without waiting
            // for it.
            Thread thread = new Thread(() =>
            {

                FileOperate.WriteInfo();

            });
            thread.Start();
        }

        //进行设备与输入验证码页的切换
        private void ButtonEvents(object sender, RoutedEventArgs e)
        {
            Button tempButton = sender as Button;
            //从设备页回到8位PinCode页
            if (tempButton == BackToPin)
            {
                //回去时要把页面传过去
                PageValues.home.homePresenter.ChangeMainContent(PinCodePage.GetPinCodePage()); //获取落地页（Pin码页面）             
            }
        }

        /// <summary>
        /// 更改当前投屏设备
        /// </summary>
        private void listView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            tempDevice = (DeviceItem)listView.SelectedItem;
        }



        //点击设备进行投屏或播放广告
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Button tempButton = sender as Button;
            // Setting SelectedItem raises SelectionChanged right away, so tempDevice already
            // reflects the clicked device when it is logged and checked below.
            listView.SelectedItem = tempButton.Tag;
            LogMsg.PLog("======");
            LogMsg.PLog("Device:" + tempDevice?.deviceName);
            LogMsg.PLog("======");

            //停止检索
            SOperation.ClientDllAPI_DeviceFinder_StartOrStop_Broadcasting(false);

            // When no device is chosen, broadcasting is turned back on so the list keeps being
            // refreshed.
            if (tempDevice == null)
            {
                LogMsg.PLog("请先选择设备");
                SOperation.ClientDllAPI_DeviceFinder_StartOrStop_Broadcasting(true);
            }
            else
            {
                // 在这里可以对选中的项进行操作


                try
                {                   
                    DeviceItem device = (DeviceItem)listView.SelectedValue;
                    LogMsg.PLog("检索——开始投屏！");
                    SettingValues.IP_NowConnected = device.ipAddr;//点击该设备的时候，赋予该设备IP
                   
                    LogMsg.PLog("马上进行IP投屏");
                    //开始找到设备，现在询问invite连接这个设备                   
                    SOperation.ClientDllAPI_DeviceFinder_DetectingDstDevice(System.Text.Encoding.UTF8.GetString(
                                                             System.Text.Encoding.Default.GetBytes(device.ipAddr)));
                    // Records this page, not the PIN page, as the current page.
                    RecordShootORIndex("index");
                }
                
                catch
                {
                    // Any exception in the try block lands here, whether from the cast, a null
                    // device or the detect call, and broadcasting resumes.
                    LogMsg.PLog("请先选择项");
                    SOperation.ClientDllAPI_DeviceFinder_StartOrStop_Broadcasting(true);
                }
            }
        }
    
    /// <summary>
    /// 当鼠标遮住文字“连接前请下载客户端”
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ClickMeToConnect_MouseEnter(object sender, MouseEventArgs e)
        {
            
        }
    /// <summary>
    ///  记录当前是index页还是投射页面
    /// </summary>
    /// <param name="shootOrIndex"></param>
    void RecordShootORIndex(String shootOrIndex)
        {
            // Only the exact text "shoot" picks the PIN page; "index" and every other value pick
            // this page.
            if (shootOrIndex.Equals("shoot"))
            {
                ShootOrIndex = PinCodePage.GetPinCodePage();
            }
            else
            {
                ShootOrIndex = DevicesConnectionPage.GetDevicesConnectionPage();
            }
        }
    }
}
