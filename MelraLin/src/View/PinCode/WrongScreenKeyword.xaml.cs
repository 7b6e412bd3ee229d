/*
 * A single shared window that shows WrongKeyword at opacity 0.8 and lowers it by SubValue every
 * 100 ms until it reaches zero, then closes, which OnClosing turns into hiding.
 * RecoverWrongKeywordOpacity resets the opacity and restarts the timer on WrongKeyword's
 * dispatcher, so it can be called from any thread.
 */
using MelraLin.Other.Logger;
using System;
using System.Windows;
using System.Windows.Threading;

namespace MelraLin.View.PinCode
{
    /// <summary>
    /// WrongScreenKeyword.xaml 的交互逻辑
    /// </summary>
    public partial class WrongScreenKeyword : Window
    {
        private static WrongScreenKeyword WrongScreenKeywordInstance = new WrongScreenKeyword();
        public static WrongScreenKeyword GetWrongScreenKeyword()
        {
            return WrongScreenKeywordInstance;
        }
        private DispatcherTimer dispatcherTimer = new DispatcherTimer();
        /// <summary>
        /// Opacity removed per tick: from 0.8 this takes 20 ticks, about two seconds.
        /// </summary>
        private double SubValue = 0.04;

        private WrongScreenKeyword()
        {
            InitializeComponent();
        }

        //渐变提示
        private void DisplayGradually()
        {
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 100);
            dispatcherTimer.Tick += new EventHandler(DownOpacity);
        }

        private void DownOpacity(object sender, EventArgs e)
        {
            LogMsg.PLog("当前Opacity：" + WrongKeyword.Opacity.ToString());
            if (WrongKeyword.Opacity <= 0)
            {
                // Close goes through OnClosing, which hides the window instead of destroying it.
                this.Close();
                if (dispatcherTimer.IsEnabled)
                {
                    dispatcherTimer.Stop();
                }
            }
            else
            {
                double temp = WrongKeyword.Opacity - SubValue;
                // Clamps at zero so opacity never goes negative; the next tick then sees zero and
                // closes the window.
                if (temp <= 0)
                {
                    WrongKeyword.Opacity = 0;
                }
                else
                {
                    WrongKeyword.Opacity = temp;
                }
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the close keeps the shared instance usable for later errors.
            e.Cancel = true;
            this.Hide();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LogMsg.PLog("进入WrongScreenKeyword...");
            WrongKeyword.Opacity = 0.8;
            DisplayGradually();
            dispatcherTimer.Start();
        }
        /// <summary>
        /// 重置透明度
        /// </summary>
        public void RecoverWrongKeywordOpacity()
        {
            WrongKeyword.Dispatcher.Invoke(()=> {
                WrongKeyword.Opacity = 0.8;
                dispatcherTimer.Start();
            });
        }
    }
}
