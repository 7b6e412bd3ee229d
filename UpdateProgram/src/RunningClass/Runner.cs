/*
 * Drives an update in three steps. DealJson fills v_JsonInfo, either from the JSON at RemoteUrl or
 * from a supplied LatestAppInfo; DealDownLoad saves the remote zip as tempUpdateFile.zip in the
 * user's Personal folder; and UnZipAndUpdate extracts the zip named by LocalPath. Each step has
 * two overloads: the ones taking an UpdateProcessViewModel report through it and switch its stage,
 * while the parameterless ones pass null to the tools. The steps share only v_JsonInfo and the
 * inherited paths, and each one writes to the console and returns early when its input is missing.
 */
using System;
using UpdateProgram.RunAbstract;
using UpdateProgram.ToolClass;
using UpdateProgram.ToolModel;
using UpdateProgram.ToolModel.QuickShare;
using UpdateProgram.ToolViewModel.QuickShare;

namespace UpdateProgram.RunningClass
{
    /// <summary>
    /// 执行类 Runner
    /// </summary>
    public class Runner : RunAbstract.RunAbstract
    {
        #region 各工具集
        private ToolClass.DownloadFile downloadRemoteFile;
        private ToolClass.Json_Newtonsoft json_Newtonsoft;
        private ToolClass.ZIPFileOperation zipFileOperation;
        #endregion

        /// <summary>
        /// 更新压缩包的下载URL
        /// </summary>
        private string RemoteUpdateZipUrl;

        /// <summary>
        /// Becomes null after a failed parse in DealJson, which makes both DealDownLoad overloads
        /// return at once.
        /// </summary>
        public ToolModel.V_JsonInfo v_JsonInfo { get; set; }

        private string LocalFileName = "";

        public Runner(String remoteUrl, String localPath) : base(remoteUrl, localPath)
        {
            downloadRemoteFile = new DownloadFile();
            json_Newtonsoft = new Json_Newtonsoft();
            zipFileOperation = new ZIPFileOperation();
            v_JsonInfo = new V_JsonInfo();
            RemoteUpdateZipUrl = "";
        }

        /// <summary>
        /// 若存在UpdateRunner，则切换到Json处理阶段
        /// </summary>
        /// <param name="updateProcess"></param>
        /// <param name="processModel"></param>
        public void DealJson(UpdateProcessViewModel updateProcess, UpdateProcessModel processModel = null)
        {
            // The stage switches only when the view model holds a runner; otherwise the call does
            // nothing.
            if(updateProcess.updateRunner!=null)
            {
                updateProcess.ChangeProcess(UpdateProcess.JSONPROCESS);
            }
        }

        /// <summary>
        /// 执行主程序的升级程序
        /// </summary>
        public void DealDownLoad(UpdateProcessViewModel updateProcess)
        {
            if(v_JsonInfo==null)
            {
                Console.WriteLine("Json为空，return");
                return;
            }
            // This overload downloads from RemoteUrl itself, not from the URL in v_JsonInfo, so
            // v_JsonInfo only has to be non-null here.
            string downloadUrl = RemoteUrl ;
            // When the remote file is missing, nothing is downloaded and nothing is logged.
            if(downloadRemoteFile.RemoteFileIfExists(downloadUrl))
            {
                Console.WriteLine("downloadRemoteFile.RemoteFileIfExists(downloadUrl)");
                Console.WriteLine("downloadUrl");
                // The save path is fixed, but UnZipAndUpdate reads LocalPath, so LocalPath must
                // name this same file for the steps to chain.
                downloadRemoteFile.DownloadingRemoteFile(downloadUrl,
                Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/tempUpdateFile.zip",updateProcess);
            }
            
        }

       

        /// <summary>
        /// 解压压缩包的文件到临时目录
        /// </summary>
        public void UnZipAndUpdate(UpdateProcessViewModel updateProcess)
        {
            Console.WriteLine("LocalPath:" + LocalPath);
            if (FileAndDirectoryOperation.IfExistsFile(LocalPath))
            {
                Console.WriteLine("存在zip文件");
                // Extracts with no password and overwrites existing files; a false result returns
                // at once.
                if (!zipFileOperation.UnZip(LocalPath,
                  Environment.GetFolderPath(Environment.SpecialFolder.Personal)+@"\SelbeLixTemp"   
                   , "", true,
                    updateProcess))
                    return;
            }
            else
            {
                Console.WriteLine("Zip文件不存在，return");
                return;
            }
            // Reached only after a successful unzip; a missing zip or a failed extraction leaves
            // the stage unchanged.
            updateProcess.ChangeProcess(UpdateProcess.ZIPPROCESS);

        }


        /// <summary>
        /// 获得Json文件
        /// </summary>
        public void DealJson(LatestAppInfo latestAppInfo = null)
        {
            // A supplied LatestAppInfo replaces the server round-trip and is stored the same way
            // SetDownloadUrl stores it.
            if(latestAppInfo!=null)
            {
                if (v_JsonInfo == null)
                    v_JsonInfo = new V_JsonInfo();
                v_JsonInfo.latestAppInfo = latestAppInfo;
                return;
            }

            String ServerReturnStr = json_Newtonsoft.GetJsonFromServer(RemoteUrl);
            // A null or empty reply keeps the previous v_JsonInfo, which is still the
            // constructor's instance if nothing has replaced it.
            if (ServerReturnStr == null || ServerReturnStr.Equals(""))
            {
                Console.WriteLine("Url有误");
                return;
            }
            // Overwrites v_JsonInfo even when parsing yields null, which discards any
            // LatestAppInfo set earlier.
            this.v_JsonInfo = json_Newtonsoft.GetV_JsonInfoFromJson(ServerReturnStr);
            if (v_JsonInfo == null)
            {
                Console.WriteLine("Json解析有误");
            }
        }

        /// <summary>
        /// 手动设置下载链接
        /// </summary>
        public void SetDownloadUrl(LatestAppInfo latest)
        {
            if (v_JsonInfo == null)
                v_JsonInfo = new V_JsonInfo();
            v_JsonInfo.latestAppInfo = latest;
        }

        /// <summary>
        /// 下载远程文件
        /// </summary>
        public void DealDownLoad()
        {
            if (v_JsonInfo == null)
            {
                Console.WriteLine("Json为空，return");
                return;
            }

            // Needs latestAppInfo to have been filled by DealJson or SetDownloadUrl; the check
            // above covers only v_JsonInfo.
            String downloadUrl = v_JsonInfo.latestAppInfo.Url;
            if (downloadRemoteFile.RemoteFileIfExists(downloadUrl))
            {
                downloadRemoteFile.DownloadingRemoteFile(downloadUrl,
                Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/tempUpdateFile.zip",null);
            }

        }

        /// <summary>
        /// 解压压缩包的文件到当前程序所在目录
        /// </summary>
        public void UnZipAndUpdate()
        {
            Console.WriteLine("LocalPath:" + LocalPath);

            if (FileAndDirectoryOperation.IfExistsFile(LocalPath))
            {
                Console.WriteLine("存在zip文件");
                // Extracts into the current directory and overwrites existing files; the boolean
                // result is not checked, so a failed extraction goes unreported here.
                zipFileOperation.UnZip(LocalPath,
                    FileAndDirectoryOperation.GetCurrentDirectory(),
                    "", true,null);
            }
            else
            {
                Console.WriteLine("Zip文件不存在，return");
            }

        }
    }
}
