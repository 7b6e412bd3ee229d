/*
 * Holds the state a tool view binds to: integer progress values for JSON parsing, download and
 * unzip, the update text, the schedule string and the latest version info. Every setter stores its
 * value and raises a property-change notice, so code can assign these and the bound view
 * refreshes. V_ToolViewModel writes Schedule through the UI dispatcher and LatestVersionInfo_ from
 * a worker thread.
 */
using GalaSoft.MvvmLight;
namespace UpdateProgram.ToolModel
{
    /// <summary>
    /// 工具所需基本数据格式
    /// </summary>
    public class V_ToolModel:GalaSoft.MvvmLight.ObservableObject
    {
        private int _jsonDepress;
        private int _downloadProcess;
        private int _zipDepress;
        private string _updatedContent;
        private char _yesUpdate;
        private char _noUpdate;
        private string _schedule;
        private LatestAppInfo _latestVersionInfo;
        /// <summary>
        /// 时时获取JSon解析进度
        /// </summary>
        public int JsonDepress
        {
            get
            {
                return _jsonDepress;
            }
            set
            {
                _jsonDepress = value;
                RaisePropertyChanged(() => JsonDepress  );
            }
        }
        /// <summary>
        /// 时时获取下载进度
        /// </summary>
        public int DownloadProcess
        {
            get
            {
                return _downloadProcess;
            }
            set
            {
                _downloadProcess = value;
                RaisePropertyChanged(() => DownloadProcess);
            }
        }
        /// <summary>
        /// 时时获取解压压缩包进度
        /// </summary>
        public int ZipDepress
        {
            get
            {
                return _zipDepress;
            }
            set
            {
                _zipDepress = value;
                RaisePropertyChanged(() => ZipDepress);
            }
        }
        /// <summary>
        /// 更新内容显示
        /// </summary>
        public string UpdatedContent
        {
            get
            {
                return _updatedContent;
            }
            set
            {
                _updatedContent = value;
                RaisePropertyChanged(() => UpdatedContent);
            }
        }
        /// <summary>
        /// 相应更新按钮
        /// </summary>
        public char YesUpdate
        {
            // The getter always yields 'y', whatever was assigned; the setter only stores into
            // _yesUpdate and raises the notice, so a binding to this always passes 'y'.
            get
            {
                return 'y';
            }
            set
            {
                _yesUpdate = value;
                RaisePropertyChanged(() => YesUpdate);
            }
        }
        /// <summary>
        /// 相应取消按钮
        /// </summary>
        public char NoUpdate
        {
            // Likewise always yields 'n' regardless of _noUpdate; the command handlers in these
            // view models treat any char other than 'y' (or 'Y' in JudgeIfRunUpdatedProgress) as
            // the no or cancel path.
            get
            {
                return 'n';
            }
            set
            {
                _noUpdate = value;
                RaisePropertyChanged(() => NoUpdate);
            }
        }
        /// <summary>
        /// 获取更新的进度
        /// </summary>
        public string Schedule
        {
            get
            {
                return _schedule;
            }
            set
            {
                _schedule = value;
                RaisePropertyChanged(() => Schedule); 
            }
        }
        /// <summary>
        /// 获取最新版本的信息
        /// </summary>
        public LatestAppInfo LatestVersionInfo_
        {
            get
            {
                return _latestVersionInfo;
            }
            set
            {
                // Assigned from a worker thread in V_ToolViewModel.InitialToolModelVersion, and
                // the same instance is handed to the Runner, so changes to its members are seen
                // through both.
                _latestVersionInfo = value;
                RaisePropertyChanged(() => LatestVersionInfo_);
            }
        }
    }
}
