/*
 * Implements IDownloadRemoteFile for the updater with three operations: checking whether a
 * downloaded file is on disk, probing whether a URL answers, and streaming a URL into a local
 * file. The download copies the response in 1024-byte chunks and maps its progress into the 30–70
 * band of the shared UpdateProcessViewModel, which leaves the rest of the bar to later steps such
 * as unzipping. A failed probe becomes false. A failure while copying is printed and swallowed, so
 * callers learn of a bad download only from the state of the file.
 */
using System;
using System.IO;
using System.Net;
using UpdateProgram.ToolInterface;
using UpdateProgram.ToolViewModel.QuickShare;

namespace UpdateProgram.ToolClass
{
    class DownloadFile : IDownloadRemoteFile
    {

        /// <summary>
        /// 判断已下载的文件是否存在
        /// </summary>
        /// <param name="downloadedFilePath">文件的路径</param>
        /// <returns>是否存在</returns>
        public bool DownloadedFileIfExists(string downloadedFilePath)
        {
            return FileAndDirectoryOperation.IfExistsFile(downloadedFilePath);
        }
        /// <summary>
        /// 远程文件是否存在
        /// </summary>
        /// <param name="remoteUrl">远程文件的地址（包括文件）</param>
        /// <returns>是否存在的结果</returns>
        public bool RemoteFileIfExists(string remoteUrl)
        {
            WebResponse response = null;
            bool result = false;

            try
            {
                // Any failure lands in the catch and yields false, including an error status that
                // WebRequest reports as an exception. Any response that comes back counts as
                // "exists" without its body being examined.
                response = WebRequest.Create(remoteUrl).GetResponse();
                result = response != null;
            }
            catch (Exception)
            {
                result = false;
            }
            finally
            {
                // The response is closed even when the probe succeeded, which releases the
                // connection, and its body is never read.
                if (response != null)
                {
                    response.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// 下载远程文件到本地
        /// </summary>
        /// <param name="remoteUrl">远程地址</param>
        /// <param name="saveLocalPath">保存到本地的地址</param>
        /// <param name="updateProcess">进度条的改变属性</param>
        public void DownloadingRemoteFile(string remoteUrl, string saveLocalPath, UpdateProcessViewModel updateProcess)
        {
            // Errors from creating the request or getting the response happen outside the try
            // below, so they reach the caller instead of being swallowed.
            WebResponse response = WebRequest.Create(remoteUrl).GetResponse();

            if (response == null)
                return;

            long totalBytes = response.ContentLength;//获取要下载的文件的大小


            Console.WriteLine("当前文件大小为：" + totalBytes);
            Console.WriteLine("现在开始下载...");

            Stream netStream = null;
            Stream fileStream = null;

            // The streams are closed whether the download ends or fails partway; a failure
            // leaves the file incomplete, and unpacking it then fails.
            try
            {
                Console.WriteLine("netStream = response.GetResponseStream();");
                netStream = response.GetResponseStream();//通过网络流读取要下载的文件

                // FileMode.Create below truncates and replaces any earlier file at saveLocalPath
                // rather than appending to it.
                Console.WriteLine("fileStream = new FileStream(saveLocalPath, FileMode.Create);");
                //在本机上创建一个流，并命名为要下载的名称，方便在本机磁盘上查询
                fileStream = new FileStream(saveLocalPath, FileMode.Create);

                Console.WriteLine("查询netStream.length");
                Console.WriteLine("查询netStream.length完成");
                //一般以1024字节为单位，依次读取磁盘文件并写入流文件中，完成下载的过程。
                byte[] buffer = new byte[1024];
                long getDownloadBytes = 0;

                Console.WriteLine("准备写入");
                // Read returns how many bytes it filled, which can be fewer than 1024, and returns
                // 0 only at the end of the stream, which ends the loop.
                int i = netStream.Read(buffer, 0, buffer.Length);

                Console.WriteLine("download得while 前一句");

                while (i > 0)
                {
                    Console.WriteLine("Rev:" + i);
                    // Only the first i bytes are written, because the tail of the buffer can still
                    // hold stale data from a longer earlier read.
                    fileStream.Write(buffer, 0, i);
                    getDownloadBytes = getDownloadBytes + i; // 已经读取的字节数.

                    // Worked example: with totalBytes 2048 and 1024 bytes received, the fraction
                    // is 0.5 and the bar is set to 30 + 0.5 × 40 = 50. At completion the bar
                    // reaches 70.
                    double downloadPercent = getDownloadBytes / (double)totalBytes;
                    Console.WriteLine("下载百分比：" + downloadPercent);

                    Console.WriteLine("进入进度条的值：" + (30.00 + downloadPercent * 40.00));
                    // Without a length (-1) there is no percentage, so the bar stays where it is.
                    if (totalBytes > 0)
                        updateProcess?.NowProcesser(30.00 + (downloadPercent * 40.00));

                    Console.WriteLine(String.Format("{0}/{1}", getDownloadBytes, totalBytes));
                    i = netStream.Read(buffer, 0, buffer.Length);//循环读取下载
                }
            }
            catch (Exception e)
            {
                // Copy errors are only printed, so the method returns normally and the caller
                // cannot tell success from failure by the call alone.
                Console.WriteLine("下载异常：" + e.Message);
            }
            finally
            {
                if (netStream != null)
                    netStream.Close();
                if (fileStream != null)
                    fileStream.Close();
            }
        }
    }
}
