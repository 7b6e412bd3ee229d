/*
 * Backs a draggable About window that exists as one static instance: on load it shows the QClientS
 * version value, and its buttons log and ask AboutPresenter to open a website or hide the window.
 * Closing never destroys it; the window is only hidden, so the same instance can be shown again.
 */
using MelraLin.Presenter.Menu;
using System.Windows;
using System.Windows.Input;

namespace MelraLin.View.Menu
{
    /// <summary>
    /// About.xaml 的交互逻辑
    /// </summary>
    public partial class About : Window
    {
        private AboutPresenter presenter;
        /// <summary>
        /// Created when the class is first used; the private constructor means every caller of
        /// GetAbout gets this same window.
        /// </summary>
        private static About AboutInstance = new About();
        public static About GetAbout()
        {
            return AboutInstance;
        }
        private About()
        {
            InitializeComponent();
            presenter = new AboutPresenter();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the close keeps the single instance usable, because a closed WPF window
            // cannot be shown again.
            e.Cancel = true;
            this.Hide();
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            // DragMove requires the left mouse button to be down, so the drag starts only while it
            // is held.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        //初始化
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            DllVersion.Text = QClientS.CastValues.Version_DLL.ToString();
        }

        //打开官网
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            Other.Logger.LogMsg.PLog("打开网站www.vendor.example");
            presenter.OpenWebsite("www.vendor.example");
        }

        //关闭
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
        }
    }
}
