/*
 * Declares page-change and code-sending delegate types and one flag, NowContentPage, which
 * PinCodePagePresenter sets to true.
 */
using System.Windows.Controls;

namespace MelraLin.Model.PinCode
{
    class PinCodePageModel
    {
        internal delegate void ChangePage(Page page);

        internal delegate void sendNumber(string codeNumber);

        public bool NowContentPage { get; set; }
    }
}
