/*
 * Backs the main update prompt. The constructor builds a Runner from the remote URL and local
 * path, and a worker thread fills the latest version info that the model and the Runner share.
 * Answering yes runs UpdateStart(string) on the UI dispatcher: it checks whether the target
 * program runs, offers UpdateTip to stop it, and only when ProcessFlag.IfUpdateProgramExists ends
 * up false hides this window and opens the modal progress window. Any other answer exits, and
 * SetProgramLanguageAndFont reorders merged resource dictionaries to pick language and font.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using UpdateProgram.ToolModel;
using UpdateProgram.RunningClass;
using System.Windows.Threading;
using System.Windows;
using System.Diagnostics;
using UpdateProgram.FlagValues;
using System.Threading;
using GalaSoft.MvvmLight.Command;
using System.Net.Sockets;
using UpdateProgram.View.QuickShare;
namespace UpdateProgram.ToolViewModel
{
    public class V_ToolViewModel : ViewModelBase
    {
        /// <summary>
        /// 定义工具界面需要的ViewModel
        /// </summary>
        private V_ToolModel vToolModel;
        public V_ToolModel VToolModel
        {
            get {
                return vToolModel;
            }
            set {
                vToolModel = value;
                RaisePropertyChanged(() => VToolModel);
            }
        }
        /// <summary>
        /// 询问 开始更新？的相应方法
        /// </summary>
        public RelayCommand<char> IfRunUpdatedProgress
        {
            get;set;
        }
        private void JudgeIfRunUpdatedProgress(char Y_N)
        {
            Console.WriteLine("当前输入："+Y_N.ToString());
            // Either case of y starts the update; the worker thread only hands UpdateStart back to
            // the UI dispatcher, so the command returns at once while the dialogs UpdateStart
            // opens still run on the UI thread.
            if (Y_N == 'y'||Y_N =='Y')
            {
                Console.WriteLine("QuickShare开始更新");
                new Thread(()=> {
                    Application.Current.Dispatcher.Invoke(()=> {
                        UpdateStart(updateProgramID);
                    });
                }).Start();
            }
            else
            {
                Console.WriteLine("停止更新");
                UpdateCancel();
            }
        }
        /// <summary>
        /// 定义使用的更新
        /// </summary>
        private Runner UpdateRunner
        {
            get;set;
        }
        /// <summary>
        /// 后面用来杀死进程标识用
        /// </summary>
        private string updateProgramID = "SelbeLix";
        
        /// <summary>
        /// 后面用来打开主界面的参数
        /// </summary>
        private Window updateProgramWindow = null;

        /// <summary>
        /// 默认构造函数：输入的有:远程地址，本地地址转存下载文件，程序标识，版本信息，更新内容
        /// </summary>
        /// <param name="remoteUrl"></param>
        /// <param name="localPath"></param>
        public V_ToolViewModel(string remoteUrl,string localPath,string updateProgramID,string versionInfo,string noteInfo,Window window)
        {
            // InitialToolModelVersion must stay after the Runner is assigned, because its thread
            // writes into UpdateRunner.
            this.updateProgramID = updateProgramID;
            vToolModel = new V_ToolModel();
            IfRunUpdatedProgress = new RelayCommand<char>(JudgeIfRunUpdatedProgress);
            UpdateRunner = new Runner(remoteUrl , localPath );
            updateProgramWindow = window;
            InitialToolModelVersion(remoteUrl, versionInfo, noteInfo);
        }
        /// <summary>
        /// 初始化最新版本信息
        /// </summary>
        /// <param name="remoteUrl"></param>
        /// <param name="versionInfo"></param>
        /// <param name="noteInfo"></param>
        private void InitialToolModelVersion(string remoteUrl, string versionInfo, string noteInfo)
        {
            // Runs on its own thread, so the constructor returns without waiting for it; once it
            // runs, the model and the Runner's JSON info refer to the same LatestAppInfo object.
            new Thread(()=> {
                vToolModel.LatestVersionInfo_ = new LatestAppInfo { Note = noteInfo, Url = remoteUrl, Version = versionInfo };
                UpdateRunner.v_JsonInfo.latestAppInfo = vToolModel.LatestVersionInfo_;
                Console.WriteLine("生成结束...");
            }).Start();
        }
        /// <summary>
        /// 开始进行更新：主界面窗口:走的这个函数
        /// </summary>
        /// <param name="AppName"></param>
        private void UpdateStart(string AppName)
        {
            
            // The flag is static and shared with UpdateTipViewModel; it is cleared first, so each
            // start scans again for the program. Names are compared ignoring case and without
            // ".exe", which ProcessName never includes.
            ProcessFlag.IfUpdateProgramExists = false;
            if (!ProcessFlag.IfUpdateProgramExists)
            {
                foreach (var process in Process.GetProcesses())
                {
                    if (process.ProcessName.ToLower().Equals(AppName.ToLower()))
                    {
                        ProcessFlag.IfUpdateProgramExists = true;
                        break;
                    }
                }
            }
            
            // True here means the program was found; the modal UpdateTip blocks until closed, and
            // its kill path resets the flag to false while a cancel leaves it true.
            if (ProcessFlag.IfUpdateProgramExists==true)
            {
                Console.WriteLine("已存在该程序");
                var tipWindow = new UpdateTip(AppName);
                tipWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                tipWindow.ShowDialog();
                
            }
            else
            {
                Console.WriteLine("该程序不存在,可直接开始升级");
            }
            Console.WriteLine("当前ProcessFlag.IfUpdateProgramExists =" + ProcessFlag.IfUpdateProgramExists.ToString());
            // The flag is read again after the dialog, so a kill lets the update go on in the same
            // call and a cancel ends it here. The progress window gets the shared Runner and runs
            // modally; exceptions while opening it are only logged.
            if (ProcessFlag.IfUpdateProgramExists == false)
            {
                Console.WriteLine("开始生成updateProcessWindows窗口");
                try
                {
                    Application.Current.Dispatcher.Invoke(() => {
                        updateProgramWindow.Hide();
                    });
                    
                    var updateProcessWindows = new View.QuickShare.UpdateProcess(UpdateRunner);
                    updateProcessWindows.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    updateProcessWindows.ShowDialog();
                }
                catch (Exception e)
                {
                    Console.WriteLine("updateProcessWindows Error:" + e.Message);
                }
            }
        }

        private void UpdateStart()
        {
            #region 创建互斥
            // createdNew is true when this call created the mutex named by updateProgramID; then
            // the user is asked with a topmost Yes/No/Cancel box, otherwise no prompt appears.
            bool createdNew = false;
            Mutex CreateAMutex = new Mutex(false, updateProgramID, out createdNew);
            MessageBoxResult ifEXIT = MessageBoxResult.None;
            bool userFlag = false;
            if (createdNew)
            {
                
                Console.WriteLine("已存在该程序");
                ifEXIT = MessageBox.Show(new Window { Topmost = true }, "已存在该程序需要退出进行更新，是否退出程序进行更新？", "更新提示", MessageBoxButton.YesNoCancel);
                userFlag = true;
                
            }
            else
            {
                Console.WriteLine("该程序不存在可直接开始升级");
            }
            // After a prompt only Yes continues: every process named QuickShare, ignoring case, is
            // killed on a worker thread joined before the update starts; No or Cancel return
            // without updating.
            if (userFlag) { 
                if (ifEXIT == MessageBoxResult.Yes)
                {
                    Thread closeSystem = new Thread(() =>
                    {
                        foreach (var process in Process.GetProcesses())
                        {
                            Console.WriteLine("查找是否存在该程序");
                            if (process.ProcessName.ToLower() == ("QuickShare").ToLower())
                            {
                                Console.WriteLine("杀死程序");
                                process.Kill();
                            }
                        }
                    });
                    closeSystem.Start();
                    closeSystem.Join();
                }
                else
                    return;
            }
            #endregion
            // The three stages run on separate threads but strictly in sequence, each joined
            // before the next, with Schedule set before each step: 1/3, 2/3, 3/3, then done.
            Thread jsonDeal = new Thread(() => {
                UpdateRunner.DealJson(vToolModel.LatestVersionInfo_);
            });
            Thread downloadDeal = new Thread(() => {
                UpdateRunner.DealDownLoad();
            });
            Thread unzipDeal = new Thread(() => {
                Console.WriteLine("开始解压...");
                UpdateRunner.UnZipAndUpdate();
            });
            ChangeScheduleContent("开始更新：1/3");
            jsonDeal.Start();
            jsonDeal.Join();
            ChangeScheduleContent("更新进度：2/3");
            downloadDeal.Start();
            downloadDeal.Join();
            ChangeScheduleContent("更新进度：3/3");
            unzipDeal.Start();
            unzipDeal.Join();
            ChangeScheduleContent("更新完成");
            // Yes starts QuickShare.exe by relative name; either way the process then ends with
            // exit code -1.
            ifEXIT = MessageBox.Show(new Window { Topmost=true , WindowStyle = WindowStyle.None }, "程序已更新完成，是否立即打开程序？", "更新完成提示", MessageBoxButton.YesNo);
            if (ifEXIT == MessageBoxResult.Yes)
            {
                Process.Start("QuickShare.exe");
            }
            Environment.Exit(-1);
        }
        private void ChangeScheduleContent(string nowContent)
        {
            // Marshals the assignment onto the UI dispatcher so callers on any thread can update
            // the bound text; Invoke waits until it is done.
            Application.Current.Dispatcher.Invoke(()=> {
                vToolModel.Schedule = nowContent;
            });
        }
        /// <summary>
        /// 取消更新
        /// </summary>
        private void UpdateCancel()
        {
            
            // Ends the whole process with code 0 without closing windows first.
            Environment.Exit(0);
        }
        internal void SetProgramLanguageAndFont()
        {
            string requestedCulture = null;
            string requestedFontFamily = null;
            // Only an exact "zh-CN" UI culture picks the Chinese language and PingFang font
            // dictionaries; every other culture, including "zh-TW", falls back to English with
            // Helvetica.
            if (Thread.CurrentThread.CurrentUICulture.Name == "zh-CN")
            {
                try
                {
                    requestedCulture = @"Resource\Language\zh-cn.xaml";
                    
                    requestedFontFamily = @"Resource\Font\PingFangDictionary.xaml";
                }
                catch
                { }
            }
            else
            {
                try
                {
                    requestedCulture = @"Resource\Language\en-us.xaml";
                    requestedFontFamily = @"Resource\Font\HelveticaDictionary.xaml";
                }
                catch { }
            }
            // The merged dictionaries are copied into a list first, so the lookups below do not
            // run over the collection being changed.
            IList<ResourceDictionary> resourceList = new List<ResourceDictionary>();
            foreach (ResourceDictionary rd in Application.Current.Resources.MergedDictionaries)
            {
                resourceList.Add(rd);
            }
            // The Source string must match the path exactly as written. Removing and re-adding
            // moves the match to the end of MergedDictionaries, where WPF gives it priority over
            // earlier dictionaries with the same keys.
            ResourceDictionary resourceDictionary = resourceList.FirstOrDefault(d => d.Source.OriginalString.Equals(requestedCulture));
            Application.Current.Resources.MergedDictionaries.Remove(resourceDictionary);
            Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
            resourceDictionary = resourceList.FirstOrDefault(d => d.Source.OriginalString.Equals(requestedFontFamily));
            Application.Current.Resources.MergedDictionaries.Remove(resourceDictionary);
            Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
        }
    }
}
