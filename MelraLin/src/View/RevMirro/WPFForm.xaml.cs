/*
 * Shows the reverse-mirroring window and forwards mouse input on its embedded Windows Forms
 * control to the client DLL. A single instance is built in a static field and reused. RevMirroring
 * shows it and hands the control's handle to PrepareRevM, while closing only hides it and stops
 * the connection. Pointer down, move and up on the control are sent to ClickRevPoint as client
 * coordinates plus the control's size, and moves are sent only between a down and an up.
 */
using QClientS;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using MelraLin.Other;
using MelraLin.Other.LocalShootValue;
using System.Drawing;
using MelraLin.Other.Logger;

namespace MelraLin.View.RevMirro
{
    /// <summary>
    /// WPFForm.xaml 的交互逻辑
    /// </summary>
    public partial class WPFForm : Window
    {
        /// <summary>
        /// Built when the class is first used. The constructor is private, so GetWPFForm is the
        /// only way to reach the window.
        /// </summary>
        public static WPFForm WPFFormInstance=new WPFForm();

        public static WPFForm GetWPFForm() {
            return WPFFormInstance;
        }
        private Boolean isAllScreen = false;
        private WPFForm()
        {
            InitializeComponent();
        }

        private void Rev_Loaded(object sender, RoutedEventArgs e)
        {
            LogMsg.PLog("“反镜像”页面的{长，宽}为：{" + string.Format("{0},{1}", this.Width, this.Height) + "}");
            LogMsg.PLog("加载了Winform...");
            pic.MouseEnter += new MouseEventHandler(mousein);
            pic.Focus();
        }

        public void RevMirroring() {
            this.Show();

            // The handle is stored only while the setting is still zero, so later calls reuse the
            // first stored handle.
            if (SettingValues.RevScreenWinform == IntPtr.Zero)
                SettingValues.RevScreenWinform = form.Handle;
            SOperation.ClientDllAPI_AVDataSender_PrepareRevM(SettingValues.RevScreenWinform, IntPtr.Zero);
        }

        private void mousein(object sender, MouseEventArgs e)
        {
            // On mouse entry, Sider is shown only when the pointer is at x 1840 or more within
            // pic, and hidden otherwise.
            if (e.GetPosition(this.pic).X >= 1840) {
                Sider.Visibility = Visibility.Visible;
            }
            else
                Sider.Visibility = Visibility.Hidden;
        }
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the close keeps this window usable, since a closed WPF window cannot be
            // shown again and the static instance is never replaced.
            e.Cancel = true;
            Hide();

            SOperation.ClientDllAPI_AVDataSender_StopConnecting();
        }
        private void DragWindow(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
        /// <summary>
        /// 给最大化按钮进行最大化还原
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (this.WindowState == WindowState.Normal)
            {
                this.WindowState = WindowState.Maximized;
            }
            else if (this.WindowState == WindowState.Maximized)
            {
                this.WindowState = WindowState.Normal;
            }
        }
        private void D_Click(object sender, RoutedEventArgs e)
        {
            // isAllScreen starts false, so this branch hides the top bar and makes the window
            // topmost, borderless and maximized.
            if (!isAllScreen)
            {
                top.Visibility = Visibility.Hidden;
                this.Topmost = true;
                this.WindowStyle = WindowStyle.None;
                this.WindowState = WindowState.Maximized;
                pic.Focus();
            }
            else
            {
                this.WindowState = WindowState.Normal;
                this.WindowStyle = WindowStyle.None;
                pic.Focus();
            }
        }

        private void Rev_KeyDown(object sender, KeyEventArgs e)
        {
            LogMsg.PLog(e.Key.ToString());
            // Escape leaves full screen by restoring the Normal state and showing the top bar
            // again, and Button_Click_1 does the same.
            if (Keyboard.IsKeyDown(Key.Escape))
            {
                LogMsg.PLog("退出全屏");
                this.WindowState = WindowState.Normal;
                this.WindowStyle = WindowStyle.None;
                top.Visibility = Visibility.Visible;
            }
        }

        private void Button_Click_1(object sender, EventArgs e)
        {

            this.WindowState = WindowState.Normal;
            this.WindowStyle = WindowStyle.None;
            top.Visibility = Visibility.Visible;
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        private void MouseEnterEvents(object sender, MouseEventArgs e)
        {
            Button buttonThat = sender as Button;
            if (buttonThat == max)
            {
            }
            else if (buttonThat == min)
            {
            }
            else if (buttonThat == close)
            {
            }
        }

        private void MouseLeaveEvents(object sender, MouseEventArgs e)
        {
            Button buttonThat = sender as Button;
            if (buttonThat == max)
            {
            }
            else if (buttonThat == min)
            {
            }
            else if (buttonThat == close)
            {
            }
        }

        private void close_Click(object sender, RoutedEventArgs e)
        {
            // Does the same as OnClosing without going through Close.
            Hide();
            SOperation.ClientDllAPI_AVDataSender_StopConnecting();
        }

        private void Rev_MouseDown(object sender, MouseButtonEventArgs e)
        {

        }
        private Boolean IfMove = false;
        private void form_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // This local pic is the Windows Forms control that raised the event, and it hides the
            // WPF pic field.
            System.Windows.Forms.PictureBox pic = sender as System.Windows.Forms.PictureBox;
            Console.WriteLine("##Down...");
            Console.WriteLine(String.Format("当前的宽为：{0}，宽为：{1}", pic.Width, pic.Height));
            // Uses the current cursor position converted into form's client coordinates rather
            // than the event's location. For example, a press at (480,270) on a 960×540 form sends
            // 480, 270, 960, 540 and 7.
            System.Drawing.Point mpoint = form.PointToClient(System.Windows.Forms.Control.MousePosition);
            Console.WriteLine(string.Format("当前点击坐标：{0},{1}", mpoint.X, mpoint.Y));
            SOperation.ClientDllAPI_ClickRevPoint(mpoint.X, mpoint.Y, form.Width, form.Height, 7);
            // Lets formMouseMove forward moves until form_MouseClickUp clears the flag.
            IfMove = true;
        }
        private void form_MouseClickUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Console.WriteLine("##Up...");
            System.Drawing.Point mpoint = form.PointToClient(System.Windows.Forms.Control.MousePosition);
            Console.WriteLine(string.Format("当前点击坐标：{0},{1}", mpoint.X, mpoint.Y));
            // The release is sent with code 4 instead of 7.
            SOperation.ClientDllAPI_ClickRevPoint(mpoint.X, mpoint.Y, form.Width, form.Height, 4);
            IfMove = false;
        }

        private void formMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Without a prior press, moves are dropped.
            if (!IfMove) return;
            Console.WriteLine("##Move...");
            System.Drawing.Point mpoint = form.PointToClient(System.Windows.Forms.Control.MousePosition);
            Console.WriteLine(string.Format("当前点击坐标：{0},{1}", mpoint.X, mpoint.Y));
            SOperation.ClientDllAPI_ClickRevPoint(mpoint.X, mpoint.Y, form.Width, form.Height, 7);
        }
    }
}
