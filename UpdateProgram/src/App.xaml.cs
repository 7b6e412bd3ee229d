using System;
using System.Windows;

namespace UpdateProgram
{
    /// <summary>
    /// 更新程序入口：参数为 url`appName`version`note
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // The note comes with its spaces as char 30 and its line breaks as char 31, so the
            // whole argument stays one word.
            string[] info = string.Join(" ", e.Args).Split('`');
            if (info.Length < 4)
            {
                Console.WriteLine("没有需要更新的信息");
                Shutdown();
                return;
            }
            string note = info[3].Replace(Convert.ToChar(30), ' ').Replace(Convert.ToChar(31), '\n');
            MainWindow = new MainWindow(info[0], info[1], info[2], note);
            MainWindow.Show();
        }
    }
}
