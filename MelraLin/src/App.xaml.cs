/*
 * Runs the app as a single instance. It first logs the three application-data folders, then takes
 * a named mutex. Only the owner of the mutex finishes startup, merges a theme picked for the OS
 * and logs UI-thread exceptions, and a second copy shuts down. The server version check then runs
 * on its own thread.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using MelraLin.Other.Logger;
using MelraLin.Other.WinStyle;
using SelbeLix.Other.UpdateProgram;

namespace MelraLin
{
    public partial class App : Application
    {
        private const string MyAppId = "SelbeLixShoot";
        private static Mutex IMutex;

        protected override void OnStartup(StartupEventArgs e)
        {
            LogMsg.PLog("当前得APPData：" + Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            LogMsg.PLog("当前得APPData：" + Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
            LogMsg.PLog("当前得APPData：" + Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
            IMutex = new Mutex(true, MyAppId);
            // A newly created mutex is already owned, so WaitOne(0) succeeds. If another instance
            // holds it, the zero timeout returns false without blocking.
            if (IMutex.WaitOne(0, false))
            {
                base.OnStartup(e);
                Uri themeUri = WindowsVersionStyle.LocalSystemTheme();
                if (themeUri != null)
                {
                    Resources.MergedDictionaries.Add(LoadComponent(themeUri) as ResourceDictionary);
                }
                DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(App_DispatcherUnhandledException);
            }
            else
            {
                Shutdown();
                return;
            }
            new Thread(() =>
            {
                // The exception is caught here because DispatcherUnhandledException only sees
                // exceptions thrown on the UI thread.
                try
                {
                    UpdateOperate.CompareServerVersion("");
                }
                catch (Exception ex)
                {
                    LogMsg.PLog("Exception:" + ex.Message);
                }
            }).Start();
        }

        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            LogMsg.PLog(String.Format("{0}——>捕获异常:{1}", DateTime.Now.ToString(), e.Exception));
        }
    }
}
