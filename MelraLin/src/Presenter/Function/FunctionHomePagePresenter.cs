/*
 * Drives the function home page: it shows either the not-casting content or the casting content
 * with a matching status image, and it starts or stops screen capture through the native sender.
 * Each UI method queues a thread-pool item that installs a dispatcher context and posts its work
 * to the UI thread, so the method can be called from any thread and returns before the change is
 * made. IntoThisPage nests these posts, so its image and frame changes happen in later dispatcher
 * turns.
 */
using MelraLin.Other.AllEnum;
using MelraLin.Other.DLLOperate;
using MelraLin.Other.LocalShootValue;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using QClientS;
using MelraLin.View.Function;
using MelraLin.Other.SetSystemLanguage;
using System;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace MelraLin.Presenter.Function
{
    class FunctionHomePagePresenter
    {
        private MelraLin.View.Function.FunctionHomePage view;

        public FunctionHomePagePresenter(MelraLin.View.Function.FunctionHomePage view)
        {
            this.view = view;
        }

        /// <summary>
        /// 开启投屏界面，调用api接口实现投屏功能
        /// </summary>
        internal void ChangeSituation()
        {
            //连接投屏设备，视频扩展主屏幕
            SOperation.ClientDllAPI_AVDataSender_CaptureScreen(SettingValues.ExtendScreen);
            // The capture mode is set before the restart call, the same order
            // StopCastReturnHomeScreenModel uses with MAIN.
            SOperation.ClientDllAPI_AVDataSender_MirroringThenRestart();
        }

        public void IntoThisPage()
        {
            // The application's dispatcher, which the pool thread uses to post work onto the UI
            // thread.
            Dispatcher UIDispatcher = Application.Current.Dispatcher;
            
            ThreadPool.QueueUserWorkItem(
            (d) =>
            {
                // Setting the context on the pool thread is what makes Current non-null for the
                // Post call below.
                SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(UIDispatcher));
                SynchronizationContext.Current.Post(
                (pl) =>
                {
                    // Connect shows image 0 with the not-casting content, and Shooting shows image
                    // 1 with the casting content; any other value changes nothing.
                    if (SettingValues.ConnectOrShooting == (int)SettingsPageConnectOrShooting.Connect)
                    {
                        ChangePicture(0);
                        GotoFrame(MelraLin.View.Function.UnShootContent.GetUnShootContent());

                    }
                    else if (SettingValues.ConnectOrShooting == (int)SettingsPageConnectOrShooting.Shooting)
                    {
                        ChangePicture(1);
                        GotoFrame(ShootingContent.GetShootingContent());
                    }
                },
                null);
            }
            );
        }

        public void ChangePicture(int i)
        {
            
            Dispatcher UIDispatcher = Application.Current.Dispatcher;

            ThreadPool.QueueUserWorkItem(
            (d) =>
            {
                SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(UIDispatcher));
                SynchronizationContext.Current.Post(
                (pl) =>
                {
                    // Only 1 and 0 are handled; any other value leaves the image as it is.
                    if (i == 1)
                    {
                        // If the language is neither Chinese nor English, the source stays the
                        // same, but the size and margin below still change.
                        if (SystemCulture.systemLanguage == Language.CHINESE)
                        {
                            this.view.shootStatus.Source = new BitmapImage(new Uri("/Resource/Images/Function/function_Casting.png", UriKind.RelativeOrAbsolute));

                        }
                        else if (SystemCulture.systemLanguage == Language.ENGLISH)
                        {
                            this.view.shootStatus.Source = new BitmapImage(new Uri("/Resource/Images/Function/function_Casting_english.png", UriKind.RelativeOrAbsolute));

                        }
                        // Each image has its own size and top margin: 60 for the casting image and
                        // 80 for the background image.
                        this.view.shootStatus.Width = 165.4;
                        this.view.shootStatus.Height = 154.39;
                        this.view.shootStatus.Margin = new Thickness(269, 60, 0, 0);
                    }
                    else if (i == 0)
                    {
                        if (SystemCulture.systemLanguage == Language.CHINESE)
                        {
                            this.view.shootStatus.Source = new BitmapImage(new Uri("/Resource/Images/Function/Function_bg.png", UriKind.RelativeOrAbsolute));
                        }
                        else if (SystemCulture.systemLanguage == Language.ENGLISH)
                        {
                            this.view.shootStatus.Source = new BitmapImage(new Uri("/Resource/Images/Function/Function_bg_english.png", UriKind.RelativeOrAbsolute));
                        }
                        this.view.shootStatus.Width = 190.81;
                        this.view.shootStatus.Height = 121.98;
                        this.view.shootStatus.Margin = new Thickness(269, 80, 0, 0);
                    }
                },
                null);
            }
            );
        }

        public void GotoFrame(Page page)
        {
            Dispatcher UIDispatcher = Application.Current.Dispatcher;
            ThreadPool.QueueUserWorkItem(
            (d) =>
            {
                SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(UIDispatcher));
                SynchronizationContext.Current.Post(
                (pl) =>
                {
                    // Each call creates a new Frame, which replaces whatever the content host held
                    // before.
                    this.view.ButtonContent.Content = new Frame()
                    {
                        Content = page,
                    };
                },
                null);
            }
            );
        }

        /// <summary>
        /// Capture mode MAIN with a restart returns casting to the main screen.
        /// </summary>
        public void StopCastReturnHomeScreenModel()
        {
            //当前设备停止投屏
            SOperation.ClientDllAPI_AVDataSender_CaptureScreen((int)ExtendScreenMode.MAIN);
            SOperation.ClientDllAPI_AVDataSender_MirroringThenRestart();
        }
    }
}
