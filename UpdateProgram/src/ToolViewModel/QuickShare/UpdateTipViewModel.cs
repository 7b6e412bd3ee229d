/*
 * Backs the dialog shown while the program to be updated is still running. Its single char command
 * either finds that program by name and kills it, or closes the dialog. The outcome travels
 * through the static ProcessFlag.IfUpdateProgramExists, which V_ToolViewModel.UpdateStart reads
 * after this modal dialog closes to decide whether to go on.
 */
using GalaSoft.MvvmLight;
using System;
using UpdateProgram.ToolModel.QuickShare;
using GalaSoft.MvvmLight.Command;
using UpdateProgram.View.QuickShare;
using System.Diagnostics;
using UpdateProgram.FlagValues;
using System.Net.Sockets;
using System.Windows;

namespace UpdateProgram.ToolViewModel.QuickShare
{
    public class UpdateTipViewModel:ViewModelBase
    {
        /// <summary>
        /// 界面属性
        /// </summary>
        #region 
        private UpdateTipModel updateTipModel;
        public UpdateTipModel UpdateTipModel_
        {
            get {
                return updateTipModel;
            }
            set {
                updateTipModel = value;
                RaisePropertyChanged(() => UpdateTipModel_);
            }
        }
        
        #endregion
        /// <summary>
        /// 操作指令
        /// </summary>
        #region 
        public RelayCommand<char> UpdateTipOperation
        {
            get; set;
        }
        #endregion

        /// <summary>
        /// 内部处理参数
        /// </summary>
        #region 
        private Window dealWindow;
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="updateAppName"></param>
        /// <param name="window"></param>
        public UpdateTipViewModel(String updateAppName , Window window)
        {
            #region 界面部分

            Console.WriteLine("new UpdateTipVM");
            Console.WriteLine("updateAppName:" + updateAppName);
            updateTipModel = new UpdateTipModel();
            updateTipModel.UpdateAppName = updateAppName;
            UpdateTipOperation = new RelayCommand<char>(OperateUpdateTip);
            #endregion
            dealWindow = window;

            Console.WriteLine("new UpdateTipVM End");
        }

        /// <summary>
        /// 命令操作
        /// </summary>
        /// <param name="commandChar"></param>
        private void OperateUpdateTip(char commandChar)
        {
            Console.WriteLine("Tip当前：" + commandChar.ToString());
            // Only 'y' tries to stop the program; every other char just closes the dialog.
            if (commandChar == 'y')
            {
                StopProcess();
            }
            else
            {
                CancelChoice();
            }
        }
        /// <summary>
        /// 操作杀死进程
        /// </summary>
        private void StopProcess()
        {
            Console.WriteLine("准备杀死进程");
            foreach (var process in Process.GetProcesses())
            {
                Console.WriteLine("查找是否存在该程序");
                // ProcessName has no extension, so it is compared with the bare stored name,
                // ignoring case; the break means only the first matching process is killed.
                if (process.ProcessName.ToLower() == (updateTipModel.UpdateAppName).ToLower())
                {
                    Console.WriteLine("杀死程序");
                    process.Kill();
                    ProcessFlag.IfUpdateProgramExists = false;
                    break;
                }
            }
            // When no process matched, the flag keeps whatever it held before; if that was true,
            // the dialog stays open and nothing further happens here.
            if (ProcessFlag.IfUpdateProgramExists == false)
                CancelChoice();
        }
        /// <summary>
        /// 取消更新
        /// </summary>
        private void CancelChoice()
        {
            Console.WriteLine("取消操作");
            if (dealWindow != null)
            {
                // Closing goes through the UI dispatcher so it works from any thread; once the
                // window closes, the caller's ShowDialog returns.
                Application.Current.Dispatcher.Invoke(() => {
                    dealWindow.Close();
                });
                
            }
        }
    }
}
