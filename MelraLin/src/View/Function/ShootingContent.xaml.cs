/*
 * Single shared page shown while casting. Its one button forwards the click to the native sender
 * through SOperation.ClientDllAPI_AVDataSender_Click.
 */
using QClientS;
using System.Windows;
using System.Windows.Controls;

namespace MelraLin.View.Function
{
    /// <summary>
    /// ShootingContent.xaml 的交互逻辑
    /// </summary>
    public partial class ShootingContent : Page
    {
        /// <summary>
        /// 单例模式
        /// </summary>
        private static ShootingContent ShootingContentInstance = new ShootingContent();
        /// <summary>
        /// Returns the instance built on first use of the type.
        /// </summary>
        public static ShootingContent GetShootingContent()
        {
            return ShootingContentInstance;
        }

        private ShootingContent()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            SOperation.ClientDllAPI_AVDataSender_Click();
        }
    }
}
