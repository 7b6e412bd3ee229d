using System;
using System.Windows;
using UpdateProgram.ToolViewModel;

namespace UpdateProgram
{
    /// <summary>
    /// 更新提示窗口
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow(string remoteUrl, string appName, string version, string note)
        {
            InitializeComponent();
            // The runner downloads to this file and UnZipAndUpdate unpacks it from here.
            string localPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/tempUpdateFile.zip";
            V_ToolViewModel viewModel = new V_ToolViewModel(remoteUrl, localPath, appName, version, note, this);
            viewModel.SetProgramLanguageAndFont();
            DataContext = viewModel;
        }
    }
}
