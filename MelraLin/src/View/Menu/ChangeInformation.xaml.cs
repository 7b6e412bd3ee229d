/*
 * Keeps one shared dialog that shows a server address and port, and hides it instead of closing it
 * so the same window can be opened again. Callers get the instance from GetChangeInformation and
 * open it with OpenPage. Confirm then calls AfterConfirm on EncodingAndCross.
 */
using System;
using System.Windows;
using System.ComponentModel;
using MelraLin.Other.Logger;


namespace MelraLin.View.Menu
{
    public partial class ChangeInformation
    {
        private ChangeInformation()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Created when the class is first used, so every GetChangeInformation and OpenPage call
        /// works on this one window.
        /// </summary>
        private static ChangeInformation ChangeInformationInstance = new ChangeInformation();
        public static ChangeInformation GetChangeInformation()
        {
            return ChangeInformationInstance;
        }
        public void OpenPage(string ServeIP, string Port)
        {
            port.Text = Port;
            server.Text = ServeIP;
            // ShowDialog is modal: the caller waits here until the window is hidden again.
            ShowDialog();
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            // A WPF window that has really closed cannot be shown again, so cancelling and hiding
            // keeps the shared instance usable.
            e.Cancel = true;
            Hide();
        }
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        private void confirm_Click(object sender, RoutedEventArgs e)
        {
            // Close goes through OnClosing, so the dialog is already hidden when AfterConfirm
            // runs.
            Close();
            EncodingAndCross.GetEncodingAndCross().AfterConfirm();
        }
        private void Cancel_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Cancel.Opacity = 1;
        }
        private void Cancel_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Cancel.Opacity = 0.5;
        }
        private void confirm_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            confirm.Opacity = 1;
        }
        private void confirm_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            confirm.Opacity = 0.5;
        }
        private void ChangePage_Loaded(object sender, RoutedEventArgs e)
        {
            // The doubled braces print as literal braces, so a width of 400 and height of 300 is
            // logged as {400,300}.
            LogMsg.PLog(string.Format("“信息更换”页面的{{长，宽}}为：{{{0},{1}}}", this.Width, this.Height));
        }
    }
}
