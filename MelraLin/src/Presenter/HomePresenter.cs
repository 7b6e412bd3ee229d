/*
 * Turns casting-engine messages into app state and screen changes. msgCP logs each message, sets
 * shared SettingValues and PageValues flags, and answers a found receiver with a connect call in
 * the mode read from the settings. Every view change goes through RunOnUI. The usual run is
 * QUERY_FOUND or DETECT_FOUND, then CONNECTED (which shows the function page and fetches the
 * receiver name off the UI thread), then CASTING_STARTED/STOPPED, and finally DISCONNECTED. The
 * other public methods are thin calls the Home window makes for language, the DLL, the Wi-Fi name,
 * page swaps and window owners.
 */
using MelraLin.Model;
using MelraLin.Other.AllEnum;
using MelraLin.Other.DLLOperate;
using MelraLin.Other.LocalShootValue;
using MelraLin.Other.Logger;
using MelraLin.Other.SetSystemLanguage;
using MelraLin.View;
using MelraLin.View.Function;
using MelraLin.View.Menu;
using MelraLin.View.PinCode;
using MelraLin.View.RevMirro;
using QClientS;
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace MelraLin.Presenter
{
    /// <summary>
    /// Presenter for the main window. msgCP is called by the engine on its own thread, so every
    /// view change goes to the UI dispatcher.
    /// </summary>
    class HomePresenter
    {
        private Home view;

        internal HomeModel homeModel = new HomeModel();

        /// <summary>
        /// WrongScreenKeyword's fade starts on its first Loaded; later showings restart it.
        /// </summary>
        private bool wrongKeywordShown = false;

        public HomePresenter(Home view)
        {
            this.view = view;
            // Routes the wrong-code tip to the presenter of the PinCodePage singleton, so
            // ShowWrongCode draws the tip on that page.
            view.WrongShowAboutPinCodes = PinCodePage.GetPinCodePage().presenter.WrongPinCode;
        }

        public void SetLanguageAndFont()
        {
            new SystemCulture().SetProgramLanguageAndFont();
        }

        public void InitialDLL()
        {
            DLLer.InitDLL();
        }

        public void DestroyDLL()
        {
            DLLer.DestroyDLL();
        }

        /// <summary>
        /// 开启wifi名称显示
        /// </summary>
        public void SetWifiStart()
        {
            new WiFiManager(view.WifiDeviceName, homeModel.NetworkLocalName, homeModel.NetworkNullName).StartWifiManager();
        }

        /// <summary>
        /// 切换主窗口中的页面
        /// </summary>
        public void ChangeMainContent(Page page)
        {
            // A new Frame wraps the page on every swap, while pages such as FunctionHomePage are
            // singletons, so the same instance is shown again rather than rebuilt.
            view.ContainWindow.Content = new Frame()
            {
                Content = page
            };
        }

        /// <summary>
        /// 主窗口作为其上打开的窗口的Owner
        /// </summary>
        public void SetParent()
        {
            // WPF rejects an Owner window that has never been shown, so the Home window must be
            // shown before this runs.
            EncodingAndCross.GetEncodingAndCross().Owner = view;
            VideoTutor.GetVideoTutor().Owner = view;
            TextTutor.GetTextTutor().Owner = view;
            About.GetAbout().Owner = view;
            InputTranslationPassword.GetInputTranslationPassword().Owner = view;
            WrongScreenKeyword.GetWrongScreenKeyword().Owner = view;
        }

        /// <summary>
        /// 1为投屏中的图标，0为未投屏的图标
        /// </summary>
        public void ChangeMainIcon(int i)
        {
            // Any value but 1, including negative ones, gives the not-casting icon.
            string image = i == 1 ? "/Resource/Images/Home/casting.png" : "/Resource/Images/Home/not_casting.png";
            view.pictureICON.Source = new BitmapImage(new Uri(image, UriKind.RelativeOrAbsolute));
        }

        private void RunOnUI(Action action)
        {
            // The dispatcher is read on the calling thread, then a pool thread posts the action to
            // it, so the caller never waits. Each call posts from its own work item, so two
            // RunOnUI calls made in a row are not sure to run in that order.
            Dispatcher UIDispatcher = Application.Current.Dispatcher;
            ThreadPool.QueueUserWorkItem(
            (d) =>
            {
                SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(UIDispatcher));
                SynchronizationContext.Current.Post((pl) => action(), null);
            });
        }

        /// <summary>
        /// The wrong-code tip under the code boxes.
        /// </summary>
        private void ShowWrongCode()
        {
            RunOnUI(() => view.WrongShowAboutPinCodes(true, view.FindResource("PinCode_WrongCode").ToString()));
        }

        /// <summary>
        /// 投屏引擎的消息回调
        /// </summary>
        public void msgCP(uint type, uint para_1, uint para_2)
        {
            LogMsg.PLog(string.Format("引擎消息：{0},{1},{2}", (CastMessage)type, para_1, para_2));
            // Casts at once when the "cast on connecting" box is checked.
            int mode = SettingValues.ConnectOrShooting == (int)SettingsPageConnectOrShooting.Shooting ? (int)CastSituation.SHOOTING : (int)CastSituation.CONNECTION;
            // Message types not listed here are only logged.
            switch ((CastMessage)type)
            {
                case CastMessage.DEVICE_FOUND:
                    // The engine reuses its buffer, so it is read before returning.
                    FinderDeviceData device = QClientSOperation.IntPtrToStruct<FinderDeviceData>(CastValues.g_device_IntPtr);
                    RunOnUI(() =>
                    {
                        // The check and the Add both run on the UI thread. A repeat DEVICE_FOUND
                        // for an address already in the list keeps the first entry's name and
                        // version.
                        if (!SettingValues.m_deviceList.Any(d => d.ipAddr == device.ipAddr))
                        {
                            SettingValues.m_deviceList.Add(new DeviceItem()
                            {
                                localIp = device.localIp,
                                ipAddr = device.ipAddr,
                                deviceName = device.deviceName,
                                deviceVersion = device.deviceVersion
                            });
                        }
                    });
                    break;
                case CastMessage.QUERY_FOUND:
                    // QUERY_FOUND marks the connection as made through the query server, and
                    // DETECT_FOUND clears that flag and isSixPINCode. Both cases set their flags
                    // before asking the engine to connect.
                    SettingValues.throughSixPinCode = true;
                    SOperation.ClientDllAPI_QueryServer_ConnectFindedDstDev(WiFiManager.getByte(), mode);
                    break;
                case CastMessage.DETECT_FOUND:
                    SettingValues.throughSixPinCode = false;
                    SettingValues.isSixPINCode = false;
                    SOperation.ClientDllAPI_AVDataSender_ConnectFindedDstDev(mode);
                    break;
                case CastMessage.QUERY_NOT_FOUND:
                case CastMessage.DETECT_NOT_FOUND:
                    // Either not-found result shows the same wrong-code tip.
                    ShowWrongCode();
                    break;
                case CastMessage.CONNECTED:
                    RunOnUI(() =>
                    {
                        ChangeMainContent(FunctionHomePage.GetFunctionHomePage());
                        PageValues.isInFunctionPage = true;
                    });
                    // The name may be asked of the receiver over UDP, so not on the UI thread.
                    new Thread(() =>
                    {
                        // The tests show GetDeviceName returning an empty string when the receiver
                        // gives no usable reply, so the label can end up empty.
                        string name = DLLer.GetDeviceName();
                        RunOnUI(() => view.modeTip_mode.Text = name);
                    }).Start();
                    break;
                case CastMessage.PASSWORD_WANTED:
                    RunOnUI(() => InputTranslationPassword.GetInputTranslationPassword().Show());
                    break;
                case CastMessage.PASSWORD_RIGHT:
                    SettingValues.isCorrectScreenKey = true;
                    break;
                case CastMessage.PASSWORD_WRONG:
                    SettingValues.isCorrectScreenKey = false;
                    RunOnUI(() =>
                    {
                        if (wrongKeywordShown)
                        {
                            WrongScreenKeyword.GetWrongScreenKeyword().RecoverWrongKeywordOpacity();
                        }
                        WrongScreenKeyword.GetWrongScreenKeyword().Show();
                        wrongKeywordShown = true;
                    });
                    break;
                case CastMessage.CASTING_STARTED:
                case CastMessage.CASTING_STOPPED:
                    int casting = (CastMessage)type == CastMessage.CASTING_STARTED ? 1 : 0;
                    // The stored setting follows the live casting state. After CASTING_STOPPED it
                    // is 0, so the next QUERY_FOUND or DETECT_FOUND connects in CONNECTION mode.
                    // After CASTING_STARTED it is 1, which picks SHOOTING.
                    SettingValues.ConnectOrShooting = casting;
                    RunOnUI(() =>
                    {
                        ChangeMainIcon(casting);
                        view.cps();
                    });
                    break;
                case CastMessage.REVMIRROR_READY:
                    RunOnUI(() => WPFForm.GetWPFForm().RevMirroring());
                    break;
                case CastMessage.DISCONNECTED:
                    // Called on the engine's thread, before isInFunctionPage is cleared; only
                    // hiding WPFForm goes through RunOnUI.
                    FunctionHomePage.GetFunctionHomePage().DisConnectReturnToHome(PageValues.ShootOrIndex, 0);
                    PageValues.isInFunctionPage = false;
                    RunOnUI(() => WPFForm.GetWPFForm().Hide());
                    break;
            }
        }
    }
}
