/*
 * A single shared page shows an eight-digit PIN across the text blocks l1 to l8, with a blinking
 * cursor under the next empty slot. The digits and their count are held in the presenter's model
 * as Code and Number: inputCodes appends a digit and fills the next block, backCode removes the
 * last one, and clear empties everything. A DispatcherTimer ticking every 500 ms toggles the
 * cursor line, and makeBlingBlingGo moves the cursor to the slot for a given count, or hides it
 * and stops the timer once all eight are filled. On the first load only, a stored PIN is replayed
 * digit by digit through the presenter.
 */
using MelraLin.Model.PinCode;
using MelraLin.Other.LocalShootValue;
using MelraLin.Other.Logger;
using MelraLin.Presenter.PinCode;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace MelraLin.View.PinCode
{
    /// <summary>
    /// EightCodesInputText.xaml 的交互逻辑
    /// </summary>
    public partial class EightCodesInputText : Page
    {
        /// <summary>
        /// Its model's Code and Number move together in backCode, inputCodes and clear, so Number
        /// equals Code.Length after each of them.
        /// </summary>
        internal EightCodesInputTextPresenter presenter;
        private Task task = null;
        private static EightCodesInputText EightCodesInputTextInstance = new EightCodesInputText();
        public static EightCodesInputText GetEightCodesInputText()
        {
            return EightCodesInputTextInstance;
        }
        //从文件中读取的PinCode重新填回
        internal bool getNumberFromText = true;
        /// <summary>
        /// The page is a singleton, so this runs once and the Tick handler is attached only once.
        /// </summary>
        private EightCodesInputText()
        {
            InitializeComponent();
            this.presenter = new EightCodesInputTextPresenter(this);
            this.initialAllTextBlock();
            this.TwinkleLine.Tick += new EventHandler(Twinkle);
            //设置定时器频率，0.5秒
            this.TwinkleLine.Interval = new TimeSpan(0, 0, 0, 0, 500);
        }

        /// <summary>
        /// 退一格
        /// </summary>
        internal void backCode()
        {
            // Number is decremented before Substring: with Code "123" and Number 3, l3 is cleared,
            // Number becomes 2 and Code becomes "12". An empty code is left alone.
            if (this.presenter.model.Code.Length > 0)
            {
                ((TextBlock)this.FindName("l" + presenter.model.Number)).Text = "";
                this.presenter.model.Code = this.presenter.model.Code.Substring(0, --this.presenter.model.Number);
            }

        }

        /// <summary>
        /// 重置页面至初始状态
        /// </summary>
        internal void clear()
        {
            this.initialAllTextBlock();
            this.presenter.model.Number = 0;
            this.presenter.model.Code = "";
        }

        /// <summary>
        /// 输入
        /// </summary>
        /// <param name="s"></param>
        internal void inputCodes(String s)
        {
            // Digits past the eighth are ignored. Blocks are numbered from 1, so with Number 0 the
            // first digit goes to l1.
            if (this.presenter.model.Code.Length < 8)
            {
                this.presenter.model.Code += s;
                ((TextBlock)this.FindName("l" + (this.presenter.model.Number + 1))).Text = s;
                this.presenter.model.Number++;
            }

        }

        /// <summary>
        /// 初始化设置Pincode的TextBox样式
        /// </summary>
        private void initialAllTextBlock()
        {
            // Empties the eight blocks by name without touching the model; clear resets the model
            // itself.
            for (int i = 1; i <= 8; i++)
            {
                ((TextBlock)this.FindName("l" + i)).Text = "";
            }
        }
        /// <summary>
        /// 开启任务，为了让焦点线进入任务执行，并开始闪烁
        /// </summary>
        private void makeTimerGo()
        {
            task = new Task(() =>
            {
                this.TwinkleLine.Start();
            });
            task.Start();
        }
        /// <summary>
        /// 让光标去到正确的位置，当大于8，全是空缺未填写
        /// </summary>
        /// <param name="num"></param>
        internal void makeBlingBlingGo(int num)
        {
            // num is the count of digits entered. At 8 or more every slot is filled, so the cursor
            // hides and the timer stops; below that, 3 digits, for example, put the cursor at slot
            // 3 with a left margin of 234.
            if (num >= 8)
            {
                BlingBling.Visibility = Visibility.Hidden;
                if (TwinkleLine.IsEnabled)
                    TwinkleLine.Stop();
            }
            else
                mouseBlingBling(ChooseBlingBlingSite(num));
        }
        /// <summary>
        /// 将光标移动过去，并使闪烁
        /// </summary>
        /// <param name="margin"></param>
        internal void mouseBlingBling(Thickness margin)
        {
            // Restarts the timer only if it is stopped, which covers the case where
            // makeBlingBlingGo stopped it after all eight digits.
            if (!TwinkleLine.IsEnabled)//闪烁线定时器状态
                TwinkleLine.Start();
            BlingBling.Margin = margin;
            BlingBling.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 光标线让其闪烁
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private DispatcherTimer TwinkleLine = new DispatcherTimer();
        /// <summary>
        /// Blink phase: when true, the next tick hides the line. It starts true, so the first tick,
        /// 500 ms after the timer starts, hides it.
        /// </summary>
        private bool flag = true;
        private void Twinkle(object sender, EventArgs e)
        {
            if (flag)
                LineTest.Visibility = System.Windows.Visibility.Hidden;
            else
                LineTest.Visibility = System.Windows.Visibility.Visible;
            flag = !flag;
        }

        /// <summary>
        /// 选择光标放在哪里，根据num而定
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private Thickness ChooseBlingBlingSite(int num)
        {
            Thickness margin;
            // Left margins step about 70 pixels per slot, and slots 6 and 7 sit one pixel lower;
            // any other value, a negative one included, gives a zero margin.
            switch (num)
            {
                case 0:
                    margin = new Thickness(26, 30, 0, 0);
                    break;
                case 1:
                    margin = new Thickness(96, 30, 0, 0);
                    break;
                case 2:
                    margin = new Thickness(164, 30, 0, 0);
                    break;
                case 3:
                    margin = new Thickness(234, 30, 0, 0);
                    break;
                case 4:
                    margin = new Thickness(304, 30, 0, 0);
                    break;
                case 5:
                    margin = new Thickness(374, 30, 0, 0);
                    break;
                case 6:
                    margin = new Thickness(442, 31, 0, 0);
                    break;
                case 7:
                    margin = new Thickness(512, 31, 0, 0);
                    break;
                default:
                    margin = new Thickness(0);
                    break;
            }
            return margin;
        }

        /// <summary>
        /// 页面初次加载时进行闪烁并进行Pincode数字刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            //在文本文档读取到pincode，并且只需读取一次
            //先把文本中的pincode取出放到TB中
            if (getNumberFromText)
            {
                // getNumberFromText is cleared after the first load even when the stored PIN is
                // empty, so later loads keep what is on screen rather than appending the stored
                // digits again.
                if (!SettingValues.PinCode8.Equals(string.Empty))
                {
                    //先把文本中的pincode取出放到TB中
                    foreach (char num in SettingValues.PinCode8)
                    {
                        presenter.getNumber(num.ToString());
                    }
                }
                //只做一次
                getNumberFromText = false;
            }

            //如果是退格之类的会回到After之类的board也隐藏了都
            if (presenter.model.Number > -1 && presenter.model.Number < 8)
            {
                // With 0 to 7 digits the cursor is made visible; with all 8 its visibility is left
                // as it was.
                BlingBling.Visibility = Visibility.Visible;
            }

            //加入定时器，控制光标闪烁效果
            makeTimerGo();
        }

        /// <summary>
        /// 关闭闪烁
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            LogMsg.PLog("8unload...");
        }
    }
}
