using MelraLin.Model.PinCode;
using MelraLin.Other.LocalShootValue;
using MelraLin.View.PinCode;
using QClientS;
using System.Threading;

namespace MelraLin.Presenter.PinCode
{
    /// <summary>
    /// Turns key names into edits of the eight-digit code and, once eight digits are present,
    /// turns the code into the receiver's address and asks the engine for it.
    /// </summary>
    class EightCodesInputTextPresenter
    {
        private EightCodesInputText view;

        internal EightCodesInputTextModel model;

        public EightCodesInputTextPresenter(EightCodesInputText view)
        {
            this.view = view;
            model = new EightCodesInputTextModel()
            {
                Code = "",
                Number = 0
            };
            model.ShowWrong = PinCodePage.GetPinCodePage().presenter.WrongPinCode;
        }

        /// <summary>
        /// "Back", "Delete" and "Return" are control keys; any other string is handed to the view
        /// as a digit.
        /// </summary>
        public void getNumber(string Keynum)
        {
            if (Keynum.Equals("Back"))
            {
                view.backCode();
            }
            else if (Keynum.Equals("Delete"))
            {
                view.clear();
            }
            else if (Keynum.Equals("Return"))
            {
            }
            else
            {
                view.inputCodes(Keynum);
            }

            //到位，通过8位码得到接收端IP
            if (model.Number == 8 && model.Code.Length == 8)
            {
                // The saved code replayed on loading only redraws the boxes.
                if (view.getNumberFromText)
                {
                    view.makeBlingBlingGo(model.Number);
                    return;
                }
                SettingValues.PinCode8 = model.Code;
                string code = model.Code;
                // Read here, on the UI thread, for the query thread below.
                string wrongTip = view.FindResource("PinCode_WrongCode").ToString();

                // getDeviceIP waits on UDP answers, so it runs off the UI thread.
                new Thread(() =>
                {
                    string ip = WiFiManager.getDeviceIP(code);
                    if (string.IsNullOrEmpty(ip))
                    {
                        model.ShowWrong(true, wrongTip);
                    }
                    else
                    {
                        SettingValues.IP_NowConnected = ip;
                        SOperation.ClientDllAPI_DeviceFinder_DetectingDstDevice(ip);
                    }
                }).Start();

                // Remembers the PIN page as the last connection page, as the six-digit presenter
                // does.
                PageValues.ShootOrIndex = PinCodePage.GetPinCodePage();
            }
            view.makeBlingBlingGo(model.Number);
        }
    }
}
