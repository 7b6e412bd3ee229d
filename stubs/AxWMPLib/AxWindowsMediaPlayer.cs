// Stand-in for the Windows Media Player control's interop assembly (AxWMPLib), which the video
// tutorial window hosts. The real one is generated from the ActiveX control and wraps the player;
// this plain Windows Forms control holds only what the window calls: the URL to play and pause().
using System.Windows.Forms;

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : Control
    {
        private readonly PlayerControls controls = new PlayerControls();

        /// <summary>
        /// The address of the video to play.
        /// </summary>
        public string URL { get; set; }

        public PlayerControls Ctlcontrols
        {
            get { return controls; }
        }
    }

    public class PlayerControls
    {
        /// <summary>
        /// Nothing plays in this stand-in, so there is nothing to pause.
        /// </summary>
        public void pause()
        {
        }
    }
}
