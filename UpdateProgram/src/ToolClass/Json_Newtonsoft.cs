/*
 * Fetches a JSON string over HTTP and turns it into a V_JsonInfo; the trimmed text from
 * GetJsonFromServer can be passed straight to GetV_JsonInfoFromJson.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using UpdateProgram.ToolInterface;
using UpdateProgram.ToolModel;

namespace UpdateProgram.ToolClass
{
    class Json_Newtonsoft : INJson
    {
        /// <summary>
        /// 如果服务器返回的Json字符串
        /// </summary>
        /// <param name="ServerUrl"></param>
        /// <returns></returns>
        public String GetJsonFromServer(string ServerUrl)
        {
            HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(ServerUrl);
            // Response and reader are disposed even if reading throws; request failures are not
            // caught and reach the caller.
            using (WebResponse httpResponse = httpRequest.GetResponse())
            using (StreamReader streamReader = new StreamReader(httpResponse.GetResponseStream(), Encoding.UTF8))
            {
                return streamReader.ReadToEnd().Trim();
            }
        }

        public V_JsonInfo GetV_JsonInfoFromJson(string JsonStr)
        {
            V_JsonInfo jsonInfo;

            try
            {
                jsonInfo = JsonConvert.DeserializeObject<V_JsonInfo>(JsonStr);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error:" + e.Message);
                // Malformed JSON gives null instead of an exception, so callers must check the
                // result for null.
                return null;
            }

            return jsonInfo;
        }


    }
}
