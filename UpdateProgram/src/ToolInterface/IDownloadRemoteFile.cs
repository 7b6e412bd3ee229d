/*
 * Contract for the download tool: Runner calls RemoteFileIfExists first and calls
 * DownloadingRemoteFile only when it returns true.
 */
using System;
using UpdateProgram.ToolViewModel.QuickShare;

namespace UpdateProgram.ToolInterface
{
    /// <summary>
    /// Runner's parameterless overloads pass null for updateProcess, so implementations receive
    /// either a view model or null.
    /// </summary>
    interface IDownloadRemoteFile
    {
        /// <summary>
        /// 下载过程中，发现是否有远程文件
        /// </summary>
        /// <param name="remoteUrl"></param>
        /// <returns>true表示存在，false表示不存在</returns>
        bool RemoteFileIfExists(String remoteUrl);

        /// <summary>
        /// 下载过程中，检测是否已经下载了本地文件
        /// </summary>
        /// <param name="downloadedFilePath">目标url</param>
        /// <returns>Ture则目标url存在文件</returns>
        bool DownloadedFileIfExists(String downloadedFilePath);

        /// <summary>
        /// 下载远程文件并打印出下载进度，保存下来
        /// </summary>
        /// <param name="remoteUrl"></param>
        /// <param name="saveLocalPath"></param>
        void DownloadingRemoteFile(String remoteUrl, String saveLocalPath,UpdateProcessViewModel updateProcess);

    }
}
