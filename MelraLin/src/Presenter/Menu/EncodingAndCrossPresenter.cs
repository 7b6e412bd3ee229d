using MelraLin.Other.DLLOperate;
using MelraLin.Other.FileOperation;
using MelraLin.Other.LocalShootValue;
using QClientS;
using System.Windows;

namespace MelraLin.Presenter.Menu
{
    class EncodingAndCrossPresenter
    {
        public void WriteInfo()
        {
            //设置界面配置记录写入文件
            FileOperate.WriteInfo();

        }

        /// <summary>
        /// Sends the chosen encoder to the native sender; the flag is true only when auto encoding
        /// is NO.
        /// </summary>
        public void ChangeViewCheckBox()
        {
           
            SOperation.ClientDllAPI_AVDataSender_EncodeType((int)SettingValues.EncodingAlgorithm_X264_OR_OpenH264, SettingValues.EncodingAlgorithm_Auto == EncodingAlgorithm_Auto.NO);
            //视频压缩方式改变，重新启动投屏
            SOperation.ClientDllAPI_AVDataSender_MirroringThenRestart();
        }

        /// <summary>
        /// Destroy must come before Init; InitDLL also reloads the settings file, so unsaved
        /// changes made in memory are overwritten.
        /// </summary>
        public void RestartDLL()
        {
            DLLer.DestroyDLL();
            DLLer.InitDLL();
        }
    }

}
