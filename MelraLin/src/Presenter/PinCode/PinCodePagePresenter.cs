/*
 * Connects the PIN-code page to its model and to the six-code entry, and shows or hides the
 * wrong-code warning. The constructor sets the content page flag and points send_event at the
 * six-code entry presenter's getNumber, so codes sent through this presenter reach that key
 * handler. WrongPinCode posts its change to the UI thread through a queued pool item, so it can be
 * called from any thread.
 */
using MelraLin.Model.PinCode;
using MelraLin.View.PinCode;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

namespace MelraLin.Presenter.PinCode
{
    class PinCodePagePresenter
    {
        private MelraLin.View.PinCode.PinCodePage view;

        internal PinCodePageModel model;
        internal PinCodePageModel.sendNumber send_event;

        public PinCodePagePresenter(PinCodePage page)
        {
            view = page;
            model = new PinCodePageModel();
            model.NowContentPage = true;
            // The method group binds the presenter that the entry view holds at construction time;
            // if that view later gets a different presenter, this binding does not follow it.
            send_event = SixCodesInputText.GetSixCodesInputText().presenter.getNumber;
        }

        /// <summary>
        /// 显示或隐藏投屏码错误提示
        /// </summary>
        public void WrongPinCode(bool flag, string contain)
        {
            // False clears the border and collapses the message, and the contain argument is not
            // used.
            if (!flag)
            {
                Dispatcher UIDispatcher = Application.Current.Dispatcher;
                ThreadPool.QueueUserWorkItem(
                (d) =>
                {
                    SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(UIDispatcher));
                    SynchronizationContext.Current.Post(
                    (pl) =>
                    {
                        view.ContentBorder.BorderBrush = new SolidColorBrush(Colors.Transparent);
                        view.WrongTips.Visibility = System.Windows.Visibility.Collapsed;
                    },
                    null);
                });
            }
            else
            {
                Dispatcher UIDispatcher = Application.Current.Dispatcher;
                ThreadPool.QueueUserWorkItem(
                (d) =>
                {
                    SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(UIDispatcher));
                    SynchronizationContext.Current.Post(
                    (pl) =>
                    {
                        // The warning border uses RGB 255, 22, 70, and the message text is the
                        // contain argument.
                        view.ContentBorder.BorderBrush = new SolidColorBrush(Color.FromRgb(255, 22, 70));
                        view.WrongTips.Content = contain;
                        view.WrongTips.Visibility = System.Windows.Visibility.Visible;
                    },
                    null);
                });
            }
        }
    }
}
