/*
 * Builds the window and gives UpdateTipViewModel the app name and this window as its data context.
 */
using System.Windows;
using UpdateProgram.ToolViewModel.QuickShare;

namespace UpdateProgram.View.QuickShare
{
    /// <summary>
    /// 提示关闭正在运行的程序
    /// </summary>
    public partial class UpdateTip : Window
    {
        public UpdateTip(string appName)
        {
            InitializeComponent();
            DataContext = new UpdateTipViewModel(appName, this);
        }
    }
}
