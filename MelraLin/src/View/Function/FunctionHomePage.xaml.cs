/*
 * Single shared page that shows and edits the casting settings while connected: output screen
 * mode, sound transmission and mouse acceleration. On load it asks the presenter to enter the
 * page, then fills the combo box and two check boxes from LocalShootValue.SettingValues. User
 * changes are written back into those settings, passed to the native sender through SOperation,
 * and saved by FileOperate.WriteInfo on a new thread. The stop button ends sending and connecting
 * and moves to UnShootContent. DisConnectReturnToHome lets any thread send the main window back
 * home through the home presenter on the UI dispatcher.
 */
using MelraLin.Other;
using LocalShootValue = MelraLin.Other.LocalShootValue;
using MelraLin.Other.FileOperation;
using MelraLin.Other.Logger;
using MelraLin.Presenter.Function;
using QClientS;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace MelraLin.View.Function
{
    /// <summary>
    /// FunctionHomePage.xaml 的交互逻辑
    /// </summary>
    public partial class FunctionHomePage : Page
    {
        
        /// <summary>
        /// 单例模式
        /// </summary>
        private static FunctionHomePage FunctionHomePageInstance = new FunctionHomePage();
        /// <summary>
        /// Returns the one instance built when the type is first used; the constructor is private,
        /// so every caller shares this page and its presenter.
        /// </summary>
        public static FunctionHomePage GetFunctionHomePage()
        {
            return FunctionHomePageInstance;
        }


        /// <summary>
        /// 定义读写变量
        /// </summary>
        private byte ViewControlWriteFile = 0x00;
        /// <summary>
        /// Check boxes that live inside the TranSound and MouseAcc button templates; they stay null
        /// until Page_Loaded looks them up.
        /// </summary>
        private CheckBox soundControl, mouseControl;
        internal FunctionHomePagePresenter presenter;
        /// <summary>
        /// 构造函数
        /// </summary>
        private FunctionHomePage()
        {
            // The presenter is created before InitializeComponent, so it already exists if a
            // XAML-wired handler runs during initialisation.
            presenter = new FunctionHomePagePresenter(this);
            InitializeComponent();
        }

        /// <summary>
        /// 窗口加载事件
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            presenter.IntoThisPage();
            // Template parts can only be found once the template is applied, so the lookup waits
            // for Loaded; InitialControls uses these two fields and must run after it.
            soundControl = TranSound.Template.FindName("sound", TranSound) as CheckBox;
            mouseControl = MouseAcc.Template.FindName("mouse", MouseAcc) as CheckBox;
            InitialControls();
        }


        /// <summary>
        /// 功能页控件初始化
        /// </summary>
        private void InitialControls()
        {
            LogMsg.PLog("功能页初始化");
            // Any ExtendScreen value other than MAIN is shown as index 1, the extended screen.
            if (LocalShootValue.SettingValues.ExtendScreen == (int)ExtendScreenMode.MAIN)
            {
                castingStatus.SelectedIndex = 0;
                LogMsg.PLog("。。。主屏。。。");
            }
            else
            {
                castingStatus.SelectedIndex = 1;
                LogMsg.PLog("。。。扩展屏。。。");
            }

            if (LocalShootValue.SettingValues.MouseAccelerateStatus)
            {
                LogMsg.PLog("Mouse true");
                mouseControl.IsChecked = true;
            }
            else
            {
                LogMsg.PLog("Mouse false");
                mouseControl.IsChecked = false;
            }

            if (LocalShootValue.SettingValues.SoundTranslationStatus)
            {
                LogMsg.PLog("Sound true");
                soundControl.IsChecked = true;
            }
            else
            {
                LogMsg.PLog("Sound false");
                soundControl.IsChecked = false;
            }
        }
        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            LogMsg.PLog("###这里是Function_Unload###\n");
            // The settings are saved on a new thread so the file write does not block the UI
            // thread; every change on this page uses the same pattern.
            new Thread(() =>
            {
                LogMsg.PLog("开始进行文件写入");
                FileOperate.WriteInfo();
            }).Start();
        }



        /// <summary>
        /// 选择框选项改变
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The first selection change after the page is created only sets the flag and saves
            // nothing, so a change raised during setup, such as InitialControls setting
            // SelectedIndex, is not stored. The flag stays 0x01 afterwards, so every later change
            // is saved.
            if (ViewControlWriteFile == 0x00)
            {
                ViewControlWriteFile = 0x01;
            }
            else
            {
                // Index 0 maps to MAIN and any other index maps to EXTEND, matching the mapping in
                // InitialControls.
                if (castingStatus.SelectedIndex == 0)
                {
                    LocalShootValue.SettingValues.ExtendScreen = (int)ExtendScreenMode.MAIN;
                }
                else
                {
                    LocalShootValue.SettingValues.ExtendScreen = (int)ExtendScreenMode.EXTEND;
                }
                
                LogMsg.PLog("FunctionHomePage_ComboBox");
                new Thread(() =>
                {
                    FileOperate.WriteInfo();
                }).Start();
                // The presenter is told to apply the new mode only after the setting has been
                // stored and the save has started.
                presenter.ChangeSituation();
            }
        }


        /// <summary>
        /// 声音同传和音频控制
        /// </summary>
        private void Button_Click2(object sender, RoutedEventArgs e)
        {
            Button bu = sender as Button;
            // One handler serves both buttons, and the sender decides which setting is toggled.
            // Any other sender changes no setting but still triggers the save and the mirroring
            // restart below.
            if (bu == TranSound)
            {
                // IsChecked is a nullable bool, so an indeterminate state counts as off.
                if (soundControl.IsChecked == true)
                {
                    LocalShootValue.SettingValues.SoundTranslationStatus = true;
                }
                else
                {
                    LocalShootValue.SettingValues.SoundTranslationStatus = false;
                }
                SOperation.ClientDllAPI_AVDataSender_TransmitAudio(LocalShootValue.SettingValues.SoundTranslationStatus);
            }
            else if (bu == MouseAcc)
            {
                if (mouseControl.IsChecked == true)
                {
                    LocalShootValue.SettingValues.MouseAccelerateStatus = true;
                }
                else
                {
                    LocalShootValue.SettingValues.MouseAccelerateStatus = false;
                }
                SOperation.ClientDllAPI_AVDataSender_CursorAcc(LocalShootValue.SettingValues.MouseAccelerateStatus);
            }
            LogMsg.PLog("ChangeACC");
            new Thread(() =>
            {
                FileOperate.WriteInfo();
            }).Start();
            // Mirroring is restarted after either toggle, once the new value has been passed to
            // the sender.
            SOperation.ClientDllAPI_AVDataSender_MirroringThenRestart();
        }
        private void SendVoice_MouseEnter(object sender, MouseEventArgs e)
        {
            // This is a hover highlight: the border turns blue on enter and goes back to light
            // grey on leave. AccBorder below uses the same two colours.
            SendVoice.BorderBrush = new SolidColorBrush(Color.FromRgb(22, 119, 255));
        }

        private void SendVoice_MouseLeave(object sender, MouseEventArgs e)
        {
            SendVoice.BorderBrush = new SolidColorBrush(Color.FromRgb(226, 229, 234));
        }



        /// <summary>
        /// 鼠标加速
        /// </summary>
        private void Border_MouseEnter(object sender, MouseEventArgs e)
        {
            AccBorder.BorderBrush = new SolidColorBrush(Color.FromRgb(22, 119, 255));
        }
        private void AccBorder_MouseLeave(object sender, MouseEventArgs e)
        {
            AccBorder.BorderBrush = new SolidColorBrush(Color.FromRgb(226, 229, 234));
        }


        



        private delegate void ChangeMainContent(Page page);
        /// <summary>
        /// 跨线程断开连接时返回主页
        /// </summary>
        public void DisConnectReturnToHome(Page page, int i)
        {
            // The home presenter's methods are captured as delegates on the calling thread and
            // invoked later on the UI thread.
            ChangeMainContent cmc = LocalShootValue.PageValues.home.homePresenter.ChangeMainContent;
            ChangeMainICON cmi = LocalShootValue.PageValues.home.homePresenter.ChangeMainIcon;

            ThreadPool.QueueUserWorkItem(delegate
            {
                // The pool thread gets a dispatcher-backed context for the application's
                // dispatcher, so Post queues the lambda onto the UI thread. This is why callers on
                // any thread can use this method.
                SynchronizationContext.SetSynchronizationContext(new System.Windows.Threading.
                    DispatcherSynchronizationContext(System.Windows.Application.Current.Dispatcher));
                SynchronizationContext.Current.Post(pl =>
                {
                    // The icon is changed with i first, and then the main content is swapped to
                    // page.
                    cmi(i);
                    cmc(page);
                }, null);
            });
        }
        private delegate void ChangeMainICON(int i);
        /// <summary>
        /// 终止连接
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            SOperation.ClientDllAPI_AVDataSender_Stop_CaptureEncodeSend();
            SOperation.ClientDllAPI_AVDataSender_StopConnecting();
            // Both native stop calls are made before the page navigates to the UnShootContent
            // singleton.
            presenter.GotoFrame(UnShootContent.GetUnShootContent());

            //记录断开连接时的情况到ConnectOrShooting
            LocalShootValue.SettingValues.ConnectOrShooting = LocalShootValue.SettingValues.Record_ConnectOrShooting;

            LogMsg.PLog("FunctionHomePage");
            new Thread(() =>
            {
                FileOperate.WriteInfo();
            }).Start();
        }
    }
}
