/*
 * Fetches an update-info JSON document from a given URL and returns its latest-release record,
 * with the note's escaped line breaks turned into real ones. GetLastAppInfo calls GetJson, which
 * stores the parsed reply in the v_Json field and overwrites any earlier result. Every failure
 * along the way ends in a null return rather than an exception.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using UpdateDeal.JSonOperate.JsonModel;
using UpdateDeal.JSonOperate.VOperate;

namespace UpdateDeal.Dealer
{
    /// <summary>
    /// 得到信息优化
    /// </summary>
    public class FromVServer
    {
        private V_JsonInfo v_Json;

        public FromVServer()
        {
            v_Json = new V_JsonInfo();
        }

        private bool GetJson(string url)
        {
            Json_Newtonsoft  js = new Json_Newtonsoft();

            try
            {
                Console.WriteLine("开始获取JSon数据");
                
                v_Json = js.GetV_JsonInfoFromJson(js.GetJsonFromServer(url));
                
            }
            catch
            {
                Console.WriteLine("Json获取出错");
                // Network and HTTP errors from GetJsonFromServer end up here; parse errors don't,
                // because the parser returns null instead.
                return false;
            }
            return true;
        }

        /// <summary>
        /// 从Json获取到数据，并将json中的经过编码的标点符号进行还原，并处理换行问题（无回车换行，虚拟机反应很慢）
        /// 将 \\n 转换成 \r\n
        /// </summary>
        public LatestAppInfo GetLastAppInfo(string remoteUrl)
        {
            Console.WriteLine("开始获取version信息的方法");
            if (!GetJson(remoteUrl))
                return null;
            // Covers a reply that failed to parse, since GetJson still returns true in that case
            // but leaves v_Json null.
            if (v_Json == null || v_Json.latestAppInfo == null)
                return null;
            LatestAppInfo l = v_Json.latestAppInfo;
            try
            {
                // The reply was read as UTF-8, so its bytes are taken back as UTF-8 too; a null note
                // throws and the method returns null.
                l.note =Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(l.note));
                // Matches a backslash followed by n as two characters, so a note reading a\nb
                // becomes a, CRLF, b.
                if (l.note.Contains("\\n"))
                {
                    l.note = l.note.Replace("\\n", "\r\n"); 
                }
                return l;
            }
            catch
            {
             
                return null;
            }
        }
    }
}
