/*
 * Checks the update server for a newer build and either removes a leftover updater file or
 * launches UpdateProgram.exe with the new package details. The running assembly version is packed
 * into one integer code and sent as a query. A null reply from GetLastAppInfo is taken to mean no
 * update. Any other reply passes its url, version and note to the updater as one backtick-joined
 * argument.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Threading;
using MelraLin.Other.Logger;
using RecordInformation;
using UpdateDeal.Dealer;
using UpdateDeal.JSonOperate.JsonModel;

namespace SelbeLix.Other.UpdateProgram
{
    internal class UpdateOperate
    {
        private const string ServerUrl = "https://updates.example/AppStore2//api//windows/";
        private const string APPID = "YOUR_APP_ID";
        private const string APPName = "SelbeLix";

        public static void CompareServerVersion(string MutexID)
        {
            string requestUrl = "";
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            int versionCode = version.Major * 1000 + version.Minor * 100 + version.Build * 10 + version.Revision;
            LogMsg.PLog("当前版本号：" + versionCode.ToString());
            requestUrl = ServerUrl + "latest?appId=" + APPID + "&versionCode=" + versionCode.ToString();
            FromVServer server = new FromVServer();
            LatestAppInfo appInfo = server.GetLastAppInfo(requestUrl);
            if (appInfo == null)
            {
                LogMsg.PLog("当前为最新版本");
                // Removes an updater left in the Personal folder's SelbeLixTemp directory on a
                // separate thread, and a failure is only logged.
                new Thread(() =>
                {
                    try
                    {
                        DataBank.DeleteFile(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SelbeLixTemp\\SelbeLixUpdate.exe");
                    }
                    catch (Exception)
                    {
                        LogMsg.PLog("Delete Update File Wrong.");
                    }
                }).Start();
            }
            else
            {
                LogMsg.PLog("当前获取得Note：");
                appInfo.note = Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(appInfo.note));
                LogMsg.PLog(appInfo.note);
                Process updater = new Process();
                // Fields are split by backticks. In the note, spaces become character 30 and
                // newlines become character 31, so the note carries neither into the command line.
                ProcessStartInfo startInfo = new ProcessStartInfo("UpdateProgram.exe",
                    appInfo.url + "`" + APPName + "`" + appInfo.version + "`" + appInfo.note.Replace(' ', Convert.ToChar(30)).Replace('\n', Convert.ToChar(31)));
                updater.StartInfo = startInfo;
                updater.StartInfo.UseShellExecute = false;
                LogMsg.PLog("开始打开程序");
                updater.Start();
            }
        }
    }
}
