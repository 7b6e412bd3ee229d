/*
 * Hosts the PIN entry screen as a single shared page. It shows either the six-digit or the
 * eight-digit input page inside CodeContain. Key presses and button clicks become string commands
 * ("0" to "9", "Back", "Delete", "Return"), passed through presenter.send_event to whichever input
 * page is wired in. presenter.model.NowContentPage records which page is shown: true for six
 * digits, false for eight. On load it restores the ShootingOrConnecting checkbox from the recorded
 * setting and calls FileOperate.ReadInfo; the checkbox writes its choice back and calls WriteInfo
 * on a new thread.
 */
using MelraLin.Model.PinCode;
using MelraLin.Presenter.PinCode;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MelraLin.View.PinCode
{
    /// <summary>
    /// PinCodePage.xaml 的交互逻辑
    /// </summary>
    public partial class PinCodePage : Page
    {
        internal PinCodePagePresenter presenter;

        /// <summary>
        /// Built once at type initialization; all navigation reuses this page and its presenter, so
        /// the chosen digit count and the send_event target persist between visits.
        /// </summary>
        private static PinCodePage PinCodePageInstance = new PinCodePage();
        public static PinCodePage GetPinCodePage()
        {
            return PinCodePageInstance;
        }
        private PinCodePage()//构造函数
        {
            InitializeComponent();
            // The presenter receives this page so it can reach the page's controls.
            presenter = new PinCodePagePresenter(this);
        }

        public void ReKeyDown()
        {
            // Dispatcher.Invoke runs the focus change synchronously on the UI thread, so callers
            // on other threads can use ReKeyDown.
            CodeContain.Dispatcher.Invoke(() =>
            {
                CodeContain.Focus();
            });
        }

        private void PageCode_Unloaded(object sender, RoutedEventArgs e)
        {
            Other.Logger.LogMsg.PLog("PageCodeHomePage unload...");
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Other.Logger.LogMsg.PLog("Enter PinCodeHomePage Page...");
            // Record_ConnectOrShooting holds the recorded choice; any value that is neither
            // Connect nor Shooting leaves the checkbox unchanged.
            if (Other.LocalShootValue.SettingValues.Record_ConnectOrShooting == (int)Other.AllEnum.SettingsPageConnectOrShooting.Connect)
            {
                ShootingOrConnecting.IsChecked = false;
            }
            else if (Other.LocalShootValue.SettingValues.Record_ConnectOrShooting == (int)Other.AllEnum.SettingsPageConnectOrShooting.Shooting)
            {
                ShootingOrConnecting.IsChecked = true;
            }
            // The working value is reset to the recorded one on every load, discarding any change
            // not recorded.
            Other.LocalShootValue.SettingValues.ConnectOrShooting = Other.LocalShootValue.SettingValues.Record_ConnectOrShooting;
            CodeContain.Focus();
            // Clears any wrong-PIN state left from an earlier visit before input resumes.
            presenter.WrongPinCode(false, string.Empty);
            //读取文件
            Other.FileOperation.FileOperate.ReadInfo();
            OpenContentForLoading();
        }
        private void OpenContentForLoading()
        {
            // NowContentPage true selects the six-digit page, false the eight-digit page.
            if(presenter.model.NowContentPage)
            {
                ChangeContentFrame(SixCodesInputText.GetSixCodesInputText());
            }
            else
                ChangeContentFrame(EightCodesInputText.GetEightCodesInputText());
        }

        private void ChangeContentFrame(Page page)
        {
            // A new Frame is made on every switch, but both input pages are singletons, so digits
            // already typed on a page are still there when it is shown again.
            CodeContain.Content = new Frame()
            {
                Content = page
            };
        }

        private void ButtonEvents(object sender, RoutedEventArgs e)
        {
            // Any button click first clears the wrong-PIN state.
            presenter.WrongPinCode(false, string.Empty);
            Button btn = sender as Button;
            if (btn == ChangeDigit)
            {
                // Toggles the digit count. For example, if six digits are shown (NowContentPage
                // true), the button's label becomes the PinCode_SixPinCode resource, the
                // eight-digit page is shown, and the flag becomes false.
                if (presenter.model.NowContentPage)
                {
                    ChangeDigit.SetResourceReference(ContentProperty, "PinCode_SixPinCode");
                    ChangeContentFrame(EightCodesInputText.GetEightCodesInputText());
                    presenter.model.NowContentPage = false;
                    // Rewiring send_event is what moves keyboard input to the page now shown;
                    // without it, digits would keep going to the hidden page.
                    presenter.send_event = new PinCodePageModel.sendNumber(EightCodesInputText.GetEightCodesInputText().presenter.getNumber);  //挂接事件
                }
                else
                {
                    ChangeDigit.SetResourceReference(ContentProperty, "PinCode_EightPinCode");
                    ChangeContentFrame(SixCodesInputText.GetSixCodesInputText());
                    presenter.model.NowContentPage = true;
                    presenter.send_event = new PinCodePageModel.sendNumber(SixCodesInputText.GetSixCodesInputText().presenter.getNumber);  //挂接事件
                }
            }
            else if (btn == ConnectDeviceContain)
            {
                // Asks the home presenter to replace the main content with the device connection
                // page.
                Other.LocalShootValue.PageValues.home.homePresenter.ChangeMainContent(DevicesConnectionPage.GetDevicesConnectionPage());
            }
            else if (btn == ClickToConnection)
            {
                // The connect button sends the same "Return" command as the Enter key.
                presenter.send_event?.Invoke("Return");
            }
            // Focus returns to CodeContain after any click so the next keystrokes are caught here.
            CodeContain.Focus();
        }
        private void PageCode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            presenter.WrongPinCode(false, string.Empty);
            // Marking every key handled stops it from reaching other controls; input only takes
            // effect through send_event.
            e.Handled = true;
            string tempStr = e.Key.ToString();
            Other.Logger.LogMsg.PLog("e.ImeProcessedKey.ToString:" + e.ImeProcessedKey.ToString());
            Other.Logger.LogMsg.PLog("当前输入字符：" + e.Key.ToString());
            // With an IME active, WPF reports Key.ImeProcessed and puts the real key in
            // ImeProcessedKey. This branch maps that key with the same table as the non-IME branch
            // below.
            if (tempStr.Equals("ImeProcessed"))
            {
                Key iKey = e.ImeProcessedKey;
                string iStr = e.ImeProcessedKey.ToString();
                Other.Logger.LogMsg.PLog("当前的Type：" + e.ImeProcessedKey.GetType().ToString());
                // Keys are compared by name, so the top-row digit and the numeric keypad digit
                // both send the same character.
                if (iStr.Equals(Key.D0.ToString()) || iStr.Equals(Key.NumPad0.ToString()))
                {
                    presenter.send_event?.Invoke("0");
                }
                else if (iStr.Equals(Key.D1.ToString()) || iStr.Equals(Key.NumPad1.ToString()))
                {
                    presenter.send_event?.Invoke("1");
                }
                else if (iStr.Equals(Key.D2.ToString()) || iStr.Equals(Key.NumPad2.ToString()))
                {
                    presenter.send_event?.Invoke("2");
                }
                else if (iStr.Equals(Key.D3.ToString()) || iStr.Equals(Key.NumPad3.ToString()))
                {
                    presenter.send_event?.Invoke("3");
                }
                else if (iStr.Equals(Key.D4.ToString()) || iStr.Equals(Key.NumPad4.ToString()))
                {
                    presenter.send_event?.Invoke("4");
                }
                else if (iStr.Equals(Key.D5.ToString()) || iStr.Equals(Key.NumPad5.ToString()))
                {
                    presenter.send_event?.Invoke("5");
                }
                else if (iStr.Equals(Key.D6.ToString()) || iStr.Equals(Key.NumPad6.ToString()))
                {
                    presenter.send_event?.Invoke("6");
                }
                else if (iStr.Equals(Key.D7.ToString()) || iStr.Equals(Key.NumPad7.ToString()))
                {
                    presenter.send_event?.Invoke("7");
                }
                else if (iStr.Equals(Key.D8.ToString()) || iStr.Equals(Key.NumPad8.ToString()))
                {
                    presenter.send_event?.Invoke("8");
                }
                else if (iStr.Equals(Key.D9.ToString()) || iStr.Equals(Key.NumPad9.ToString()))
                {
                    presenter.send_event?.Invoke("9");
                }
                else if (iStr.Equals(Key.Back.ToString()))
                {
                    // One "Back" a key press; a held Backspace repeats through the key's own
                    // auto-repeat.
                    if (Keyboard.IsKeyDown(Key.Back))
                        presenter.send_event?.Invoke("Back");
                }
                else if (iStr.Equals(Key.Delete.ToString()))
                {
                    // Delete is sent as its own command, separate from "Back".
                    presenter.send_event?.Invoke("Delete");
                }
                else if (iStr.Equals(Key.Return.ToString()))
                {
                    presenter.send_event?.Invoke("Return");
                }
                else
                {
                    // Keys outside the table send nothing and are only logged.
                    Other.Logger.LogMsg.PLog("ImeProcessedKey Sender:" + iKey.ToString());
                }
            }
            else
            {
                // Same mapping for keys that came without the IME. Here Backspace sends "Back"
                // without the IsKeyDown check.
                if (e.Key.ToString().Equals(Key.D0.ToString()) || e.Key.ToString().Equals(Key.NumPad0.ToString()))
                {
                    presenter.send_event?.Invoke("0");
                }
                else if (e.Key.ToString().Equals(Key.D1.ToString()) || e.Key.ToString().Equals(Key.NumPad1.ToString()))
                {
                    presenter.send_event?.Invoke("1");
                }
                else if (e.Key.ToString().Equals(Key.D2.ToString()) || e.Key.ToString().Equals(Key.NumPad2.ToString()))
                {
                    presenter.send_event?.Invoke("2");
                }
                else if (e.Key.ToString().Equals(Key.D3.ToString()) || e.Key.ToString().Equals(Key.NumPad3.ToString()))
                {
                    presenter.send_event?.Invoke("3");
                }
                else if (e.Key.ToString().Equals(Key.D4.ToString()) || e.Key.ToString().Equals(Key.NumPad4.ToString()))
                {
                    presenter.send_event?.Invoke("4");
                }
                else if (e.Key.ToString().Equals(Key.D5.ToString()) || e.Key.ToString().Equals(Key.NumPad5.ToString()))
                {
                    presenter.send_event?.Invoke("5");
                }
                else if (e.Key.ToString().Equals(Key.D6.ToString()) || e.Key.ToString().Equals(Key.NumPad6.ToString()))
                {
                    presenter.send_event?.Invoke("6");
                }
                else if (e.Key.ToString().Equals(Key.D7.ToString()) || e.Key.ToString().Equals(Key.NumPad7.ToString()))
                {
                    presenter.send_event?.Invoke("7");
                }
                else if (e.Key.ToString().Equals(Key.D8.ToString()) || e.Key.ToString().Equals(Key.NumPad8.ToString()))
                {
                    presenter.send_event?.Invoke("8");
                }
                else if (e.Key.ToString().Equals(Key.D9.ToString()) || e.Key.ToString().Equals(Key.NumPad9.ToString()))
                {
                    presenter.send_event?.Invoke("9");
                }
                else if (e.Key.ToString().Equals(Key.Back.ToString()))
                {
                    // Backspace without an IME.
                    presenter.send_event?.Invoke("Back");
                }
                else if (e.Key.ToString().Equals(Key.Delete.ToString()))
                {
                    presenter.send_event?.Invoke("Delete");
                }
                else if (e.Key.ToString().Equals(Key.Return.ToString()))
                {
                    presenter.send_event?.Invoke("Return");
                }
                else
                {
                    // Unmapped keys are only logged; nothing is sent.
                    Other.Logger.LogMsg.PLog("Sender:" + sender.ToString());
                }
            }
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Checked selects Shooting and unchecked selects Connect. Both the working and the
            // recorded values are set, because Page_Loaded copies the recorded value back over the
            // working one.
            if (ShootingOrConnecting.IsChecked == true)
            {
                Other.Logger.LogMsg.PLog("选中直接投屏");
                Other.LocalShootValue.SettingValues.ConnectOrShooting = (int)Other.AllEnum.SettingsPageConnectOrShooting.Shooting;
                Other.LocalShootValue.SettingValues.Record_ConnectOrShooting = (int)Other.AllEnum.SettingsPageConnectOrShooting.Shooting;
            }
            else if (ShootingOrConnecting.IsChecked == false)
            {
                Other.Logger.LogMsg.PLog("未选中直接投屏");
                Other.LocalShootValue.SettingValues.ConnectOrShooting = (int)Other.AllEnum.SettingsPageConnectOrShooting.Connect;
                Other.LocalShootValue.SettingValues.Record_ConnectOrShooting = (int)Other.AllEnum.SettingsPageConnectOrShooting.Connect;
            }
            // The file write runs on a new thread, so the click handler returns without waiting
            // for it. WriteInfo still runs if IsChecked is null.
            ThreadStart threadStart = new ThreadStart(() =>
            {
                Other.FileOperation.FileOperate.WriteInfo();       //记住数值
            });
            new Thread(threadStart).Start();   //启动新线程
            CodeContain.Focus();
        }
    }
}
