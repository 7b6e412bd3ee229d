/*
 * Handles key presses for the six-digit code entry and starts a server lookup once six digits are
 * in. getNumber lets the view apply the key, then checks the model's count and text. A full code
 * is stored in SettingValues with isSixPINCode set, so DLLer.GetDeviceName later runs the lookup
 * for that code, and the PIN-code page is remembered as the start page.
 */
using MelraLin.Model.PinCode;
using MelraLin.Other.DLLOperate;
using MelraLin.Other.LocalShootValue;
using MelraLin.View.PinCode;
using QClientS;
using sixPINCode;
using System;
using System.Text;
using System.Threading;

namespace MelraLin.Presenter.PinCode
{
    class SixCodesInputTextPresenter
    {
        private SixCodesInputText view;

        internal SixCodesInputTextModel model;

        public SixCodesInputTextPresenter(SixCodesInputText view)
        {
            this.view = view;
            model = new SixCodesInputTextModel()
            {
                Code = "",
                Number = 0
            };
        }
        public void getNumber(string Keynum)
        {
            //得到按钮的内容, 进行处理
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

            //到位，通知命令输出运算
            if (model.Number == 6 && model.Code.Length == 6)
            {
                //查询投屏密码
                if (view.getNumberFromText)
                {
                    view.makeBlingBlingGo(model.Number);
                    return;
                }
                else
                {
                    SettingValues.PinCode6 = model.Code;
                    SettingValues.isSixPINCode = true;

                    // The query runs on its own thread, so the key handler returns at once.
                    new Thread(() =>
                    {
                        QClientS.SOperation.ClientDllAPI_QueryServer_Start2Query(UTF8Encoding.UTF8.GetString(Encoding.Default.GetBytes(model.Code)));
                    }
                    ).Start();

                    RecordShootORIndex("shoot");
                }
            }
            view.makeBlingBlingGo(model.Number);
        }

        private void RecordShootORIndex(string shootOrIndex)
        {
            if (shootOrIndex.Equals("shoot"))
            {
                PageValues.ShootOrIndex = View.PinCode.PinCodePage.GetPinCodePage();
            }
            else
            {
                PageValues.ShootOrIndex = View.PinCode.DevicesConnectionPage.GetDevicesConnectionPage();
            }
        }
    }
}
