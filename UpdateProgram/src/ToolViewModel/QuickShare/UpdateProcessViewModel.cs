/*
 * Drives the update progress window. StartUpdate runs the Runner's three stages (JSON handling,
 * download, unzip-and-update) one after another, each on its own thread and joined before the next
 * starts, and passes this view model to each stage. ChangeProcess sets the bar to a fixed mark per
 * stage and NowProcesser to any percentage; both scale by BarTotalWidth and write the bar width,
 * label text and label offset into UpdateProcessModel on the UI dispatcher. Reaching 100 tells the
 * window to finish, after which the char commands minimize the window, launch the updater or exit.
 */
using GalaSoft.MvvmLight;
using System;
using System.Linq;
using UpdateProgram.ToolModel.QuickShare;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using UpdateProgram.RunningClass;
using System.Threading;
using System.Diagnostics;

namespace UpdateProgram.ToolViewModel.QuickShare
{
    public class UpdateProcessViewModel:ViewModelBase
    {
        /// <summary>
        /// 界面属性
        /// </summary>
        #region 
        private UpdateProcessModel updateProcessModel;
        public UpdateProcessModel UpdateProcessModel_
        {
            get
            {
                return updateProcessModel;
            }
            set
            {
                updateProcessModel = value;
                RaisePropertyChanged(() => UpdateProcessModel_);
            }
        }
        #endregion

        /// <summary>
        /// 更新对话窗口的命令
        /// </summary>
        #region 
        public RelayCommand<char> UpdateProcessWindowOperateCommand
        {
            get; set;
        }
        public RelayCommand<char> UpdateProcessWindowFinishCommand
        {
            get; set;
        }
        #endregion
        /// <summary>
        /// 可以直接使用
        /// </summary>

        #region 
        private string APPName = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\SelbeLixTemp\SelbeLixUpdate.exe";
        private View.QuickShare.UpdateProcess updateProcessWin = null;
        public Runner updateRunner = null;
        /// <summary>
        /// Full bar width; it starts at 1, so until something assigns the real width, each computed
        /// ProcessBarWidth equals the fraction itself, e.g. 0.3 after the JSON stage.
        /// </summary>
        public double BarTotalWidth = 1;
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="updateRunner"></param>
        /// <param name="window"></param>
        public UpdateProcessViewModel(Runner updateRunner ,View.QuickShare.UpdateProcess window)
        {
            #region 界面部分
            updateProcessModel = new UpdateProcessModel();
            UpdateProcessWindowOperateCommand = new RelayCommand<char>(UpdateProcessWindowOperate);
            UpdateProcessWindowFinishCommand = new RelayCommand<char>(UpdateProcessWindowFinish);
            #endregion

            this.updateRunner = updateRunner;
            updateProcessWin = window;

        }
        /// <summary>
        /// 操作更新进度窗口结束
        /// </summary>
        /// <param name="HideOrCancel"></param>
        private void UpdateProcessWindowFinish(char HideOrCancel)
        {
            // Only 'y' launches the updater; a failed start is logged and reported in a message
            // box. Either way the window is hidden and the whole process exits with code 0.
            if (HideOrCancel == 'y')
            {
                try {
                    System.Diagnostics.Process.Start(APPName);
                }
                catch(Exception e)
                {
                    Console.WriteLine(APPName + "打开失败：" + e.Message);
                    MessageBox.Show("升级程序路径有误，请检查");
                }
            }
            if (updateProcessWin != null)
            {
                updateProcessWin.Hide();
            }
            Environment.Exit(0);
        }
        /// <summary>
        /// 操作更新进度窗口
        /// </summary>
        /// <param name="HideOrCancel"></param>
        private void UpdateProcessWindowOperate(char HideOrCancel)
        {
            // 'y' minimizes the window through the dispatcher so the command works from any
            // thread; any other char ends the process at once with code 0.
            if (HideOrCancel == 'y')
            {
                Application.Current.Dispatcher.Invoke(() => {
                    if (updateProcessWin != null)
                    {
                        updateProcessWin.WindowState = WindowState.Minimized;
                    }
                });
            }
            else
            {
                
                Environment.Exit(0);
            }
        }
        public void StartUpdate()
        {
            Thread jsonDeal = new Thread(() => {
                updateRunner.DealJson(this,null);
            });
            Thread downloadDeal = new Thread(() => {
                updateRunner.DealDownLoad(this);
            });
            Thread unzipDeal = new Thread(() => {
                Console.WriteLine("开始解压...");
                updateRunner.UnZipAndUpdate(this);
            });
            
            // Start then Join keeps the stages strictly ordered, so download never begins before
            // JSON handling returns, but it also blocks the calling thread until all three finish.
            jsonDeal.Start();
            jsonDeal.Join();
            Console.WriteLine("JSon解析完成");
            downloadDeal.Start();
            downloadDeal.Join();
            Console.WriteLine("文件下载完成");
            unzipDeal.Start();
            unzipDeal.Join();
        }
        /// <summary>
        /// 相应进度条改变
        /// </summary>
        /// <param name="updateProcess"></param>
        public void ChangeProcess(UpdateProcess updateProcess)
        {
            // Maps the stage to a fixed percentage: JSON 30, download 70, zip 100; any other value
            // leaves 0 and empties the bar. With BarTotalWidth 400, DOWNLOADPROCESS gives width
            // 280, label "70" and label offset 259.
            double updateBarWidth =0.0;
            if (updateProcess == UpdateProcess.JSONPROCESS)
            {
                updateBarWidth = 30;
            }
            else if (updateProcess == UpdateProcess.DOWNLOADPROCESS)
            {
                updateBarWidth = 70;
            }
            else if (updateProcess == UpdateProcess.ZIPPROCESS)
            {
                updateBarWidth = 100;
            }
            Application.Current.Dispatcher.Invoke(() => {
                updateProcessModel.ProcessBarWidth = (updateBarWidth / 100) * BarTotalWidth;
                updateProcessModel.ProcessNumber = updateBarWidth.ToString();
                // The label offset is the bar's end minus 21, so it follows the bar tip; when the
                // bar is 0 wide the offset is -21.
                updateProcessModel.ProcessNumberLeft = updateProcessModel.ProcessBarWidth - 21;
                // Only ZIPPROCESS yields 100 here, so the window's FinishUpdate runs only after
                // unzipping is reported.
                if (updateBarWidth == 100)
                {
                    if (updateProcessWin != null)
                        updateProcessWin.FinishUpdate();
                }
            });
            
            
        }
        /// <summary>
        /// 当前下载进度
        /// </summary>
        /// <param name="processPercent"></param>
        public void NowProcesser(double processPercent)
        {
            // processPercent 45.678 rounds to 45.68 and gives width 182.72 on a
            // 400-wide bar. Values of 99 or more are held at 99, so only ChangeProcess reaches 100
            // and finishes.
            Application.Current.Dispatcher.Invoke(() => {
                Console.WriteLine("当前processPercent:" + processPercent.ToString());
                // Rounding happens before the 99 test, so 98.996 becomes 99 and is held at the 99
                // mark; the first log shows the unrounded value, the later one the rounded sum.
                processPercent = Math.Round(processPercent, 2);
                Console.WriteLine("当前BarTotalWidth=" + BarTotalWidth.ToString());
                Console.WriteLine("当前(updateProcessModel.ProcessBarWidth+processPercent)=" + (updateProcessModel.ProcessBarWidth + processPercent).ToString());
                if (processPercent >= 99)
                {
                    updateProcessModel.ProcessBarWidth = (0.99) * BarTotalWidth;
                    updateProcessModel.ProcessNumber = 99.ToString();
                    updateProcessModel.ProcessNumberLeft = updateProcessModel.ProcessBarWidth - 21;
                }
                else
                {
                    updateProcessModel.ProcessBarWidth = (processPercent / 100) * BarTotalWidth;
                    updateProcessModel.ProcessNumber =  processPercent.ToString();
                    updateProcessModel.ProcessNumberLeft = updateProcessModel.ProcessBarWidth - 21;
                }
                    
            });
        }

    }
}
