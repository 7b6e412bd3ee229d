/*
 * Implements IVJsonDeal with a blocking HTTP GET and Newtonsoft.Json. GetJsonFromServer returns
 * the trimmed UTF-8 response body, and GetV_JsonInfoFromJson maps that text onto V_JsonInfo by
 * matching property names.
 */
using Newtonsoft.Json;
using System;
using System.Net;
using System.Text;
using UpdateDeal.JSonOperate.IJsonOperate;
using UpdateDeal.JSonOperate.JsonModel;


namespace UpdateDeal.JSonOperate.VOperate
{
    class Json_Newtonsoft : IVJsonDeal
    {
        /// <summary>
        /// 根据指定网址来获取返回值
        /// </summary>
        /// <param name="ServerUrl">指定的网址</param>
        /// <returns>获得的返回值</returns>
        public string GetJsonFromServer(string ServerUrl)
        {
            // Bad URLs and failed requests throw out of this method, and FromVServer.GetJson turns
            // them into false.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(ServerUrl);
            // The server's JSON is UTF-8; response and reader are closed also when reading fails.
            using (WebResponse response = request.GetResponse())
            using (System.IO.StreamReader streamReader = new System.IO.StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8))
            {
                // Leading and trailing whitespace is dropped before the text reaches the
                // deserializer.
                return streamReader.ReadToEnd().Trim();
            }
        }

        /// <summary>
        /// 从Json获取到对象
        /// </summary>
        /// <param name="JsonStr">传入的字符串</param>
        /// <returns>传出得到的对象</returns>
        public V_JsonInfo GetV_JsonInfoFromJson(string JsonStr)
        {
            V_JsonInfo v_Json;

            try
            {
                v_Json = JsonConvert.DeserializeObject<V_JsonInfo>(JsonStr);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error:" + ex.Message);
                // Malformed JSON gives null rather than an exception, so callers must check the
                // result for null.
                return null;
            }




            return v_Json;
        }
    }
}
