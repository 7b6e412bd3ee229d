/*
 * A single shared window asks for a password and sends it to be verified. Confirm sends input of
 * at most ten ASCII letters and digits, and otherwise shows a message in the system language; in
 * either case the window then closes. OnClosing turns every close into a hide, so the same
 * instance can be shown again. Cancel stops capture and the connection before closing. Escape and
 * Enter trigger Cancel and Confirm by raising their Click events.
 */
using MelraLin.Other.LocalShootValue;
using MelraLin.Other.Logger;
using QClientS;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace MelraLin.View.PinCode
{
    /// <summary>
    /// InputTranslationPassword.xaml 的交互逻辑
    /// </summary>
    public partial class InputTranslationPassword : Window
    {
        private InputTranslationPassword()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Created on first use, and never disposed, since closing only hides it.
        /// </summary>
        private static InputTranslationPassword InputTranslationPasswordInstance= new InputTranslationPassword();
        public static InputTranslationPassword GetInputTranslationPassword()
        {
            return InputTranslationPasswordInstance;
        }

      
        private DispatcherTimer TimerForClose = new DispatcherTimer();
        private bool isKeyDown = false;
        #region 事件
        private void confirm_Click(object sender, RoutedEventArgs e)
        {

            LogMsg.PLog("点击了确认后，此时isCorrecScreenKey的值：" + SettingValues.isCorrectScreenKey);
            string PassWord = PasswordText.Text;  
            // A password is sent when it is all ASCII letters and digits and ten characters or
            // fewer; any other is turned away.
            if (IsValidPassword(PassWord) && PassWord.Length <= 10)
            {
                LogMsg.PLog("开始进行密码验证...");   
                // For the ASCII letters and digits that pass the check above, the round trip
                // through the default code page and UTF-8 leaves the text unchanged.
                SOperation.ClientDllAPI_AVDataSender_RequestAuthenticate(System.Text.Encoding.UTF8.GetString(
                     System.Text.Encoding.Default.GetBytes(PassWord)));
                LogMsg.PLog("Authenticate后，此时isCorrecScreenKey的值：" + SettingValues.isCorrectScreenKey);

                LogMsg.PLog("TimerForClose开始");

            }
            else
            {
                // Languages other than Chinese and English get no message, and the window still
                // closes.
                if (Other.SetSystemLanguage.SystemCulture.systemLanguage == QClientS.Language.CHINESE)
                {
                    MessageBox.Show("请输入有效字符");
                }
                else if (Other.SetSystemLanguage.SystemCulture.systemLanguage == QClientS.Language.ENGLISH)
                {
                    MessageBox.Show("Please Input Available characters");
                }

            }
            this.Close();
        }

        public Boolean IsValidPassword(string pwd)
        {
            // Checks each character against ASCII digits and letters, so "ab12" passes and "ab-1"
            // fails at '-'. An empty string passes, because the loop never runs.
            int len = pwd.Length;
            for (int i = 0; i < len; i++)
            {
                if ((pwd[i] >= '0' && pwd[i] <= '9') || (pwd[i] >= 'A' && pwd[i] <= 'Z') || (pwd[i] >= 'a' && pwd[i] <= 'z'))
                {
                    continue;
                }
                return false;
            }
            return true;
        }


      

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {           
            SOperation.ClientDllAPI_AVDataSender_Stop_CaptureEncodeSend();//停止投屏
            SOperation.ClientDllAPI_AVDataSender_StopConnecting();//退出连接，退出投屏
            this.Close();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the close and hiding keeps this singleton usable, so the this.Close()
            // calls in the click handlers only hide it.
            e.Cancel = true;
            this.Hide();
        }

        /// <summary>
        /// 使得弹出的Window框可以随意移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // DragMove needs the left button to be down, so it is called only while the button
                // is pressed.
                DragMove();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus is set at Background priority so it runs after loading and layout, which lets
            // PasswordText take keyboard focus once the window is shown.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate
            {
                Keyboard.Focus(PasswordText);
            }));


        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Key.Enter and Key.Return share one value, so the Enter key matches the Return name
            // below.
            if (e.Key.ToString().Equals(Key.Escape.ToString()))
            {
                isKeyDown = true;//键盘响应事件时，不允许自动关闭页面，则false，否则为true
                // Raising ClickEvent runs Cancel_Click, which stops capture and the connection and
                // then hides the window.
                this.Cancel.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            }
            //回车时，自动点击了确认
            else if (e.Key.ToString().Equals(Key.Return.ToString()))
            {
                this.confirm.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            }

        }
        #endregion

        #region button的变化 
        private void Cancel_MouseEnter(object sender, MouseEventArgs e)
        {
            // The buttons are fully opaque while hovered and half transparent otherwise.
            Cancel.Opacity = 1;
        }

        private void Cancel_MouseLeave(object sender, MouseEventArgs e)
        {
            Cancel.Opacity = 0.5;
        }

        private void confirm_MouseEnter(object sender, MouseEventArgs e)
        {
            confirm.Opacity = 1;
        }

        private void confirm_MouseLeave(object sender, MouseEventArgs e)
        {
            confirm.Opacity = 0.5;
        }
        #endregion
    }
}
