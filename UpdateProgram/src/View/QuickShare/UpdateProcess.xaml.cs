using System.Threading;
using System.Windows;
using UpdateProgram.RunningClass;
using UpdateProgram.ToolViewModel.QuickShare;

namespace UpdateProgram.View.QuickShare
{
    /// <summary>
    /// 更新进度窗口
    /// </summary>
    public partial class UpdateProcess : Window
    {
        private UpdateProcessViewModel viewModel;

        public UpdateProcess(Runner runner)
        {
            InitializeComponent();
            viewModel = new UpdateProcessViewModel(runner, this);
            DataContext = viewModel;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            viewModel.BarTotalWidth = BarTrack.ActualWidth;
            // StartUpdate joins each stage and the runner's reports invoke the dispatcher, so it
            // must not run on the UI thread.
            new Thread(viewModel.StartUpdate) { IsBackground = true }.Start();
        }

        /// <summary>
        /// 更新完成：显示安装按钮
        /// </summary>
        public void FinishUpdate()
        {
            OperatePanel.Visibility = Visibility.Collapsed;
            FinishPanel.Visibility = Visibility.Visible;
        }
    }
}
