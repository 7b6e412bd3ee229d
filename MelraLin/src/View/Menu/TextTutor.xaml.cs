/*
 * Help window that shows local HTML pages in an embedded browser, one page for each list item,
 * read from a Help folder under the application's base directory. Each page has a Chinese file and
 * an _en file, chosen from SystemCulture.systemLanguage when an item is selected. The window is a
 * single shared instance that hides instead of closing. HTMLFile keeps the last page across
 * showings, so the Loaded handler can reselect it and open it again.
 */
using MelraLin.Other.Logger;
using MelraLin.Other.SetSystemLanguage;
using QClientS;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MelraLin.View.Menu
{
    /// <summary>
    /// TextTutor.xaml 的交互逻辑
    /// </summary>
    public partial class TextTutor : Window
    {
        // 两种方法实现单例模式，这里使用.NET1.1中的实现方法
        // 参考地址：http://msdn.microsoft.com/zh-cn/library/ms998558.aspx#seccreip_topic2
        private static TextTutor TextTutorInstance = new TextTutor();

        /// <summary>
        /// Returns the instance created when the class is first used.
        /// </summary>
        public static TextTutor GetTextTutor()
        {
            return TextTutorInstance;
        }

        /// <summary>
        /// True until the first Loaded event picks the default page; after that the last chosen
        /// page is kept.
        /// </summary>
        private bool ifFirstTime = true;

        private string strDirectory = string.Empty;

        /// <summary>
        /// Name of the current page, written by the selection handler and read by the Loaded
        /// handler to restore it.
        /// </summary>
        private string HTMLFile = "";
        private TextTutor()
        {
            InitializeComponent();
            strDirectory = "file:///" + AppDomain.CurrentDomain.BaseDirectory + "Help\\";
            LogMsg.PLog(strDirectory);
        }

        private void ListViewItem_Selected(object sender, RoutedEventArgs e)
        {
            ListViewItem s = (ListViewItem)sender;
            // Items are matched by reference, and any item other than first, second or third opens
            // the Setting page.
            if (s == first)
            {
                if (SystemCulture.systemLanguage == QClientS.Language.CHINESE)
                {
                    HTMLFile = "PinCode.html";
                }
                else
                {
                    HTMLFile = "PinCode_en.html";
                }
            }
            else if (s == second)
            {
                if (SystemCulture.systemLanguage == QClientS.Language.CHINESE) HTMLFile = "DConnect.html";
                else HTMLFile = "DConnect_en.html";
            }
            else if (s == third)
            {
                if (SystemCulture.systemLanguage == QClientS.Language.CHINESE) HTMLFile = "Function.html";
                else HTMLFile = "Function_en.html";
            }
            else
            {
                if (SystemCulture.systemLanguage == QClientS.Language.CHINESE) HTMLFile = "Setting.html";
                else HTMLFile = "Setting_en.html";
            }

            HtmlShow.Navigate(new Uri(strDirectory + HTMLFile));
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Hiding instead of closing keeps the shared instance able to be shown again.
            e.Cancel = true;
            this.Hide();
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
        }

        private void WordPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Only the first load picks the PinCode page; later loads restore whichever page was
            // selected last.
            if (ifFirstTime)
            {
                LogMsg.PLog("第一次进入。。。");
                HTMLFile = SystemCulture.systemLanguage == QClientS.Language.CHINESE ? "PinCode.html" : "PinCode_en.html";
                ifFirstTime = false;
                LogMsg.PLog("当前文本为：" + HTMLFile);
            }

            // Selects the list item that matches the current page in either language, and any
            // other name falls to forth.
            if (HTMLFile.Equals("PinCode.html") || HTMLFile.Equals("PinCode_en.html"))
            {
                first.IsSelected = true;
            }
            else if (HTMLFile.Equals("DConnect.html") || HTMLFile.Equals("DConnect_en.html"))
            {
                second.IsSelected = true;
            }
            else if (HTMLFile.Equals("Function.html") || HTMLFile.Equals("Function_en.html"))
            {
                third.IsSelected = true;
            }
            else
            {
                forth.IsSelected = true;
            }
            // Navigates here as well, because selecting an item that is already selected raises no
            // Selected event.
            HtmlShow.Navigate(new Uri(strDirectory + HTMLFile));
        }


        private void PinCodeHtml_Navigating(object sender, System.Windows.Navigation.NavigatingCancelEventArgs e)
        {

        }

        private void PinCodeHTML_LoadCompleted(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
        }
    }
}
