/*
 * Base for update runners, holding the remote URL to fetch from and the local zip path to unpack;
 * the constructor sets both.
 */
using System;
using UpdateProgram.ToolClass;

namespace UpdateProgram.RunAbstract
{
    public abstract class RunAbstract
    {
        /// <summary>
        /// 远程Url
        /// </summary>
        public String RemoteUrl { get; set; }

        /// <summary>
        /// 本地路径，本程序即将使用的压缩包文件路径
        /// </summary>
        public String LocalPath { get; set; }

        protected RunAbstract(String remoteUrl, String localPath)
        {

            this.RemoteUrl = remoteUrl;
            this.LocalPath = localPath;

        }
    }
}
