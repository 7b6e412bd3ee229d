/*
 * Six-digit PIN input page, shared as a single instance. It shows typed digits in TextBlocks named
 * l1 to l6 and keeps the typed string and count in presenter.model.Code and
 * presenter.model.Number. The internal methods inputCodes, backCode, clear and makeBlingBlingGo
 * edit that state and the display together. makeBlingBlingGo moves the BlingBling marker to the
 * next empty slot. A 500 ms DispatcherTimer toggles LineTest's visibility. On first load the saved
 * PinCode6 is replayed through presenter.getNumber, so stored digits take the same path as typed
 * ones.
 */
using MelraLin.Presenter.PinCode;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace MelraLin.View.PinCode
{
    /// <summary>
    /// SixCodesInputText.xaml 的交互逻辑
    /// </summary>
    public partial class SixCodesInputText : Page
    {
        internal SixCodesInputTextPresenter presenter;
        /// <summary>
        /// Stays true until the first load has replayed PinCode6, then becomes false so later
        /// visits do not append the saved digits again.
        /// </summary>
        internal bool getNumberFromText = true;

        private static SixCodesInputText SixCodesInputTextInstance = new SixCodesInputText();
        public static SixCodesInputText GetSixCodesInputText()
        {
            return SixCodesInputTextInstance;
        }

        private CancellationTokenSource tokenSource = new CancellationTokenSource();
        private ManualResetEvent resetEvent = new ManualResetEvent(true);

        private Task task;      //横线闪动任务
        private DispatcherTimer TwinkleLine = new DispatcherTimer();
        private bool flag = true;
        private SixCodesInputText()
        {
            InitializeComponent();
            initialAllTextBlock();
            presenter = new SixCodesInputTextPresenter(this);
            TwinkleLine.Tick += new EventHandler(Twinkle);//每隔固定时间执行一次
            TwinkleLine.Interval = new TimeSpan(0, 0, 0, 0, 500);//间隔500ms
        }

        private void initialAllTextBlock()
        {
            // Slots are 1-based and found by name, so each name is built as "l" plus the index.
            for(int i=1;i<=6;i++)
            {
                ((TextBlock)this.FindName("l"+i.ToString())).Text = "";
            }
        }
        //退格操作
        internal void backCode()
        {
            // An empty code has nothing to delete.
            if (!(presenter.model.Code.Length > 0))
                return;
            ((TextBlock)this.FindName("l"+presenter.model.Number.ToString())).Text = "";
            // Number is decremented first and then used as the new length. For example, with Code
            // "1234" and Number 4, l4 is cleared, Number becomes 3 and Code becomes "123". This
            // relies on Number equalling Code.Length.
            presenter.model.Code = presenter.model.Code.Substring(0, presenter.model.Number -= 1);
        }

        internal void clear()
        {
            initialAllTextBlock();
            presenter.model.Number = 0;
            presenter.model.Code = "";
        }

        //输入数字
        internal void inputCodes(string s)
        {
            Other.Logger.LogMsg.PLog("inputCodes"+s);
            // The code holds at most six digits; further input is ignored.
            if (!(presenter.model.Code.Length < 6))
                return;
            presenter.model.Code += s;
            ((TextBlock)this.FindName("l"+(presenter.model.Number+1).ToString())).Text = s;
            presenter.model.Number++;
        }

        //开启横线闪动
        private void makeTimerGo()
        {
            task = new Task(() =>
            {
                TwinkleLine.Start();
            });
            task.Start();
        }

        internal void makeBlingBlingGo(int num)
        {
            // num is the count of filled slots; at six there is no empty slot, so the marker is
            // hidden and blinking stops.
            if (num >= 6)
            {
                BlingBling.Visibility = Visibility.Hidden;
                if (TwinkleLine.IsEnabled)
                    TwinkleLine.Stop();
            }
            else mouseBlingBling(ChooseBlingBlingSite(num));
        }
        private void makeBlingBlingStop()
        {
            resetEvent.Reset();
            tokenSource.Cancel();
        }

        private void mouseBlingBling( Thickness margin)
        {
            // The timer starts only if it is stopped, so repeated calls do not restart its
            // interval.
            if (!TwinkleLine.IsEnabled)
                TwinkleLine.Start();
            BlingBling.Margin = margin;
            BlingBling.Visibility = Visibility.Visible;
        }

        

        //横线闪动
        private void Twinkle(object sender, EventArgs e)
        {
            // flag alternates on each tick, so one hide-and-show cycle takes two 500 ms ticks, one
            // second.
            if(flag)
                LineTest.Visibility = Visibility.Hidden;
            else
                LineTest.Visibility = Visibility.Visible;
            flag = !flag;
        }

        //分配位置函数
        private Thickness ChooseBlingBlingSite(int num)
        {
            // Maps a count of filled slots to the marker's left margin under the next slot: 0
            // gives 44 (first slot), 5 gives 510 (sixth). Any other value gives a zero margin.
            switch (num)
            {
                case 0: return new Thickness(44, 31, 0, 0);
                case 1: return new Thickness(136, 31, 0, 0);
                case 2: return new Thickness(230, 31, 0, 0);
                case 3: return new Thickness(320, 31, 0, 0);
                case 4: return new Thickness(416, 31, 0, 0);
                case 5: return new Thickness(510, 31, 0, 0);
                default: return new Thickness(0, 0, 0, 0);
            }
        }

        //加载
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            if (getNumberFromText)
            {
                if (!Other.LocalShootValue.SettingValues.PinCode6.Equals(string.Empty))
                {
                    foreach (char c in Other.LocalShootValue.SettingValues.PinCode6)
                    {
                        presenter.getNumber(c.ToString());
                    }
                }
                getNumberFromText = false;
            }
            this.Focus();
            // The marker shows only while some slot is still empty.
            if (presenter.model.Number > -1 && presenter.model.Number < 6)
            {
                BlingBling.Visibility = Visibility.Visible;
            }
            makeTimerGo();
        }

        //离开页面
        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            Other.Logger.LogMsg.PLog("6unload...");
        }
    }
}
