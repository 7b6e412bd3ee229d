/*
 * Keeps one shared tutorial window that plays online videos in a Windows Forms media player hosted
 * inside WPF. The player is built when the window loads and starts on the first video. Four
 * buttons share ChangeVideo, which swaps the player's source and the title's resource key. Closing
 * only pauses playback and hides the window, so the same instance and player are reused.
 */
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using AxWMPLib;
using MelraLin.Other.Logger;
using System.Windows.Input;


namespace MelraLin.View.Menu
{
    public partial class VideoTutor
    {
        private VideoTutor()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Created when the class is first used, so every caller of GetVideoTutor shares this
        /// window and its player.
        /// </summary>
        private static VideoTutor VideoTutorInstance = new VideoTutor();
        public static VideoTutor GetVideoTutor()
        {
            return VideoTutorInstance;
        }
        /// <summary>
        /// The player and its host are created in Window_Loaded and stay null until then.
        /// </summary>
        private WindowsFormsHost hostBox;
        private AxWindowsMediaPlayer axWmpBox;
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LogMsg.PLog(string.Format("“视频教程”页面的{{长，宽}}为：{{{0},{1}}}", this.Width, this.Height));
            hostBox = new WindowsFormsHost();
            axWmpBox = new AxWindowsMediaPlayer();
            hostBox.Child = axWmpBox;
            // The player must sit inside the host before the host joins sp1, because WPF cannot
            // place the Windows Forms control directly.
            sp1.Children.Add(hostBox);
            axWmpBox.URL = "http://videos.tutorials.example/%E6%8A%95%E5%B1%8F%E7%A0%81%E4%BD%BF%E7%94%A8%E6%95%99%E7%A8%8B.mp4";
            // Resource references instead of fixed text, so the title and tooltips follow later
            // changes to the resource dictionaries.
            VideoName.SetResourceReference(TextBlock.TextProperty, "WordShootCode");
            Video1.SetResourceReference(ToolTipProperty, "WordShootCodei");
            Video2.SetResourceReference(ToolTipProperty, "WordDeviceConnecti");
            Video3.SetResourceReference(ToolTipProperty, "WordShootSuccessi");
            Video4.SetResourceReference(ToolTipProperty, "WordSettingi");
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            try
            {
                // Guarded because the player is still null if the window closes before
                // Window_Loaded has run; any error here is ignored so hiding still happens.
                this.axWmpBox.Ctlcontrols.pause();
            }
            catch { }
            // Cancelling and hiding keeps this shared window usable; a truly closed WPF window
            // cannot be shown again.
            e.Cancel = true;
            Hide();
        }
        private void ChangeVideo(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            // If the sender is none of the four buttons, this empty string is still given to the
            // player as its URL.
            string URL = "";
            if (Video1 == button)
            {
                try
                {
                    URL = "http://videos.tutorials.example/%E6%8A%95%E5%B1%8F%E7%A0%81%E4%BD%BF%E7%94%A8%E6%95%99%E7%A8%8B.mp4";
                    VideoName.SetResourceReference(TextBlock.TextProperty, "WordShootCode");
                }
                catch { }
            }
            if (Video2 == button)
            {
                try
                {
                    URL = "http://videos.tutorials.example/%E8%AE%BE%E5%A4%87%E8%BF%9E%E6%8E%A5%E4%BD%BF%E7%94%A8%E6%95%99%E7%A8%8B.mp4";
                    VideoName.SetResourceReference(TextBlock.TextProperty, "WordDeviceConnect");
                }
                catch { }
            }
            if (Video3 == button)
            {
                try
                {
                    URL = "http://videos.tutorials.example/%E5%8A%9F%E8%83%BD%E9%A1%B5%E9%9D%A2%E4%BD%BF%E7%94%A8%E6%95%99%E7%A8%8B.mp4";
                    VideoName.SetResourceReference(TextBlock.TextProperty, "WordShootSuccess");
                }
                catch { }
            }
            if (Video4 == button)
            {
                try
                {
                    URL = "http://videos.tutorials.example/%E8%AE%BE%E7%BD%AE%E4%BD%BF%E7%94%A8%E6%95%99%E7%A8%8B.mp4";
                    VideoName.SetResourceReference(TextBlock.TextProperty, "WordSetting");
                }
                catch { }
            }
            // The new source is set once, after the matching branch has chosen it.
            this.axWmpBox.URL = URL;
        }
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // Lets the user drag the window by any area that passes mouse moves to this
                // handler.
                DragMove();
            }
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Close goes through OnClosing, so this pauses the video and hides the window.
            this.Close();
        }
        private void WinSizeChange(object sender, SizeChangedEventArgs e)
        {
        }
    }
}
