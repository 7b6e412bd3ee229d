/*
 * Starts a process for the given web address through Process.Start.
 */
using System.Diagnostics;

namespace MelraLin.Presenter.Menu
{
    class AboutPresenter
    {
        public void OpenWebsite(string webUrl)
        {
            System.Diagnostics.Process.Start(new ProcessStartInfo(webUrl));
        }
    }
}
