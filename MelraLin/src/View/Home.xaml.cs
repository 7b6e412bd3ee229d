/*
 * Hosts the main window. On load it wires the presenter, the message callback and the page-change
 * delegate, starts the DLL and Wi-Fi handling, and shows the device connection page as content. A
 * slide-out menu (GridMenu) is toggled by a flag, and a click anywhere outside its cached bounds
 * raises the open button's Click. Menu items close the menu and show their dialog modally, and
 * closing the window tears down the DLL and ends the process.
 */
using MelraLin.View.PinCode;
using SelbeLix.Other.UpdateProgram;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MelraLin.Presenter;
using QClientS;
using MelraLin.Other;
using MelraLin.Other.WinStyle;
using MelraLin.Other.LocalShootValue;
using MelraLin.View.Function;
using MelraLin.View.Menu;
using MelraLin.Other.Logger;
using RecordInformation;

namespace MelraLin.View
{
    /// <summary>
    /// Home.xaml 的交互逻辑
    /// </summary>
    public partial class Home : Window
    {
        /// <summary>
        /// Created in the constructor. Its homeModel holds the network names and the menu's right
        /// and bottom edges used by the hit test.
        /// </summary>
        internal HomePresenter homePresenter;

        internal delegate void ChangePages();
        internal delegate void DownScreen();
        internal delegate void WrongPicCodeShow(Boolean flag,String contain);

        private delegate void WrongScreenPWDShow();
        internal DownScreen ChangeWhenDownScreen;
        internal WrongPicCodeShow WrongShowAboutPinCodes;
        /// <summary>
        /// Set in otherInitial to the function home page presenter's IntoThisPage.
        /// </summary>
        internal ChangePages cps;
        private WrongScreenPWDShow WrongShowScreenPwd;
        private WrongScreenPWDShow WrongKeyShowClose;
        /// <summary>
        /// Top-left corner of GridMenu in window coordinates, and GetPointFlag makes sure it is
        /// measured only once.
        /// </summary>
        private Point point= new Point();
        private Boolean GetPointFlag = true;
        public Home()
        {
            InitializeComponent();
            homePresenter = new HomePresenter(this);

            // Publishes this window through PageValues.home for other code to reach.
            PageValues.home = this;
        }

        private void LoadingPinCodeHome(object sender, RoutedEventArgs e)
        {
            homePresenter.SetLanguageAndFont();
            homePresenter.homeModel.NetworkLocalName = this.FindResource("Network_Local").ToString();
            homePresenter.homeModel.NetworkNullName = this.FindResource("Network_Null").ToString();
            GridMenu.Visibility = Visibility.Hidden;
            // ShootOrIndex must be set before InitialContentControl, which passes it to
            // ChangeMainContent. The message callback in otherInitial is also registered before
            // InitialDLL runs.
            PageValues.ShootOrIndex = DevicesConnectionPage.GetDevicesConnectionPage();
            otherInitial();
            homePresenter.InitialDLL();

            homePresenter.SetWifiStart();
            InitialContentControl();
            homePresenter.SetParent();
        }

        private void otherInitial()
        {
            QClientSOperation.msg = new SOperation.MsgCenterProcess(homePresenter.msgCP);

            cps = FunctionHomePage.GetFunctionHomePage().presenter.IntoThisPage;
        }
        private void InitialContentControl() {
            homePresenter.ChangeMainContent(PageValues.ShootOrIndex);
        }
        private void DragWindow(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
        private Boolean isOpenMenu = false;
        private void IsMouseInTheMenu(object sender, MouseButtonEventArgs e)
        {
            if (GridMenu.Visibility == Visibility.Visible)
            {
                InitialGridMenuPosition();
                Point p = Mouse.GetPosition(this);
                LogMsg.PLog(String.Format("当前点击-->({0},{1})", p.X, p.Y));
                // MenuWidth and MenuHeight hold right and bottom edges, not sizes. A menu at
                // (10,40) sized 200×300 gives 210 and 340, so a click at (250,100) falls outside
                // and the open button's Click is raised.
                if (point.X <= p.X && p.X <= homePresenter.homeModel.MenuWidth && point.Y <= p.Y && p.Y <= homePresenter.homeModel.MenuHeight)
                {
                    LogMsg.PLog("##点击结果## 在范围内");
                }
                else
                {
                    LogMsg.PLog("##点击结果## 不在范围内");
                    open.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                }
            }
        }


        /// <summary>
        /// Runs its body only on the first click while the menu is visible, so later moves or
        /// resizes of GridMenu do not change the cached bounds.
        /// </summary>
        private void InitialGridMenuPosition() {
            if (GetPointFlag)
            {
                point = GridMenu.TranslatePoint(new Point(), this);
                homePresenter.homeModel.MenuWidth = point.X + GridMenu.Width;
                homePresenter.homeModel.MenuHeight = point.Y + GridMenu.Height;
                GetPointFlag = false;
            }
        }
        private void ChangeMenuOpenOrClose(object sender, RoutedEventArgs e)
        {
            LogMsg.PLog("单击了菜单");
            LogMsg.PLog("此时flag为：" + isOpenMenu.ToString());
            // The flag, not the current Visibility, decides the new state, and it flips on every
            // call.
            if (!isOpenMenu)
            {
                GridMenu.Visibility = Visibility.Visible;
            }
            else {
                GridMenu.Visibility = Visibility.Hidden;
            }
            isOpenMenu = !isOpenMenu;
        }

        /// <summary>
        /// 最小化的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MinEvent(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }
        /// <summary>
        /// 关闭的事件处理函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Hides the window first and ignores any error from DestroyDLL. The finally block then
            // exits the process with code -1 in every case.
            Hide();
            try
            {
                try
                {
                    homePresenter.DestroyDLL();
                }
                catch
                {

                }
            }
            finally
            {
                Environment.Exit(-1);
            }
        }
        /// <summary>
        /// 菜单单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuButtonEvents(object sender, RoutedEventArgs e)
        {
            Button ButtonThat = sender as Button;
            // Raises the open button's Click before the dialog opens. The dialogs are modal, so
            // the visibility check below runs only after the user closes them.
            open.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            if (ButtonThat == Menu_Setting)
            {
                EncodingAndCross.GetEncodingAndCross().ShowDialog();
            }
            else if (ButtonThat == Menu_Video)
            {
                VideoTutor.GetVideoTutor().ShowDialog();
            }
            else if (ButtonThat == Menu_Word)
            {
                TextTutor.GetTextTutor().ShowDialog();
            }
            else if (ButtonThat == Menu_About)
            {
                About.GetAbout().ShowDialog();
            }

            if (GridMenu.Visibility == Visibility.Visible)
            {
                GridMenu.Visibility = Visibility.Hidden;
            }
        }

        private void MainWindow_StateChanged(object sender, EventArgs e)
        {
            // Restoring the window to Normal asks the PIN code page to run ReKeyDown again.
            if (this.WindowState == WindowState.Normal)
            {
                PinCodePage.GetPinCodePage().ReKeyDown();
            }
        }
    }
}
