/*
 * Window for choosing the video encoder (x264 or OpenH264, plus an automatic option) and the cross
 * server address and port. It is kept as one shared instance that is hidden instead of closed. On
 * load the controls are filled from SettingValues. Checkbox clicks write the choice straight back
 * to SettingValues and tell the presenter. The confirm buttons have the presenter save the values,
 * on a background thread when the address and port are unchanged. AfterConfirm is the public step
 * that parses the port, stores both values and saves them.
 */
using MelraLin.Other.Logger;
using MelraLin.Other.LocalShootValue;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QClientS;
using MelraLin.Presenter.Menu;
using System.Threading;

namespace MelraLin.View.Menu
{
    /// <summary>
    /// EncodingAndCross.xaml 的交互逻辑
    /// </summary>
    public partial class EncodingAndCross : Window
    {
        // 两种方法实现单例模式，这里使用.NET1.1中的实现方法
        // 参考地址：http://msdn.microsoft.com/zh-cn/library/ms998558.aspx#seccreip_topic2
        private static EncodingAndCross EncodingAndCrossInstance = new EncodingAndCross();

        /// <summary>
        /// Created once in the constructor and used by the checkbox and save handlers for the whole
        /// life of the shared window.
        /// </summary>
        private EncodingAndCrossPresenter presenter;

        /// <summary>
        /// Returns the one instance built when the class is first used, so callers show and hide it
        /// rather than making new windows.
        /// </summary>
        public static EncodingAndCross GetEncodingAndCross()
        {
            return EncodingAndCrossInstance;
        }

        private EncodingAndCross()
        {
            InitializeComponent();
            presenter = new EncodingAndCrossPresenter();
        }

        /// <summary>
        /// 点击关闭编解码及广状态窗口
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Cancelling the close and hiding keeps the shared instance usable, since a WPF window
            // that has really closed cannot be shown again; every Close call in this class
            // therefore only hides it.
            e.Cancel = true;
            Hide();
        }
        /// <summary>
        /// 鼠标滑过状态，在透明度上大于0
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_MouseEnter_1(object sender, MouseEventArgs e)
        {
            confirm.Opacity = 1;
        }

        private void confirm_MouseLeave(object sender, MouseEventArgs e)
        {
            confirm.Opacity = 0.5;
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            // DragMove only works while the left button is held down, so the check guards it.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            InitControlContent();
        }

        /// <summary>
        /// 获取之前勾选的状态信息
        /// </summary>
        private void InitControlContent()
        {
            /// <summary>
            /// 服务器IP端口
            /// </summary>
            SIP.Text = SettingValues.Cross_Server_IP;
            SPort.Text = SettingValues.Cross_Port.ToString();

            
            // The auto box is only set here, never cleared, so a NO setting leaves its current
            // checked state as it is.
            if (SettingValues.EncodingAlgorithm_Auto == EncodingAlgorithm_Auto.YES)
                auto.IsChecked = true;
            // Any value other than OPENH264 shows x264 as the selected encoder.
            if (SettingValues.EncodingAlgorithm_X264_OR_OpenH264 == EncodingAlgorithm.OPENH264)
            {
                MelraLin.Other.Logger.LogMsg.PLog("当前为OPENH264");
                openH264.IsChecked = true;
            }
            else
            {
                MelraLin.Other.Logger.LogMsg.PLog("当前为X264");
                x264.IsChecked = true;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Saving runs on a separate thread, and the window hides at once without waiting for
            // it to finish.
            new Thread(() =>
            {
                LogMsg.PLog("信息写入文件.");
                presenter.WriteInfo();
            }).Start();
            this.Hide();
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox sd = sender as CheckBox;
            // The two encoder boxes act like radio buttons: checking one clears the other, and
            // unchecking the only checked one checks it again. For example, with x264 checked,
            // clicking openH264 clears x264 and stores OPENH264, while clicking x264 alone
            // unchecks it, finds openH264 off, re-checks it and keeps X264.
            if (sd == x264)
            {
                if (x264.IsChecked == true)
                {
                    openH264.IsChecked = false;
                    SettingValues.EncodingAlgorithm_X264_OR_OpenH264 = EncodingAlgorithm.X264;
                }
                else if (openH264.IsChecked != true)
                {
                    x264.IsChecked = true;
                    SettingValues.EncodingAlgorithm_X264_OR_OpenH264 = EncodingAlgorithm.X264;
                }
            }
            else if (sd == openH264)
            {
                if (openH264.IsChecked == true)
                {
                    x264.IsChecked = false;
                    SettingValues.EncodingAlgorithm_X264_OR_OpenH264 = EncodingAlgorithm.OPENH264;
                }
                else if (x264.IsChecked != true)
                {
                    openH264.IsChecked = true;
                    SettingValues.EncodingAlgorithm_X264_OR_OpenH264 = EncodingAlgorithm.OPENH264;
                }
            }
            else if (sd == auto)
            {
                if (auto.IsChecked == true)
                {
                    SettingValues.EncodingAlgorithm_Auto = EncodingAlgorithm_Auto.YES;
                }
                else {
                    SettingValues.EncodingAlgorithm_Auto = EncodingAlgorithm_Auto.NO;
               }
            }
            // Runs after every click that reaches this handler, including clicks from a control
            // that matches none of the branches.
            presenter.ChangeViewCheckBox();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // This compares text, not numbers: with a stored port of 8000, typing "08000" counts
            // as a change and goes to ChangeInformation, while "8000" is saved directly.
            if(!SettingValues.Cross_Server_IP.Equals(SIP.Text)||!SettingValues.Cross_Port.ToString().Equals(SPort.Text))
                ChangeInformation.GetChangeInformation().OpenPage(SIP.Text, SPort.Text);
            else
            {
                new Thread(delegate ()
                {
                    presenter.WriteInfo();
                }).Start();
                this.Close();
            }
            
        }

        /// <summary>
        /// Stores the typed port and address and saves them on the calling thread, then hides the
        /// window through OnClosing.
        /// </summary>
        public void AfterConfirm()
        {
            // Non-numeric or out-of-range port text makes int.Parse throw; then neither the address
            // nor the port is changed or saved.
            try
            {
                SettingValues.Cross_Port = int.Parse(SPort.Text);
            }catch
            {
                LogMsg.PLog("服务器IP或端口号输入错误");
                Close();
                return;
            }
            SettingValues.Cross_Server_IP = SIP.Text;
            presenter.WriteInfo();
            this.Close();
        }
    }
}
