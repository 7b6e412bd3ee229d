/*
 * Contract for fetching JSON text from a server URL and turning it into a V_JsonInfo object.
 */
using UpdateDeal.JSonOperate.JsonModel;

namespace UpdateDeal.JSonOperate.IJsonOperate
{
    interface IVJsonDeal
    {
        /// <summary>
        /// 根据指定路径来返回json字符串
        /// </summary>
        string GetJsonFromServer(string ServerUrl);
        /// <summary>
        /// 根据json返回json信息对象
        /// </summary>
        V_JsonInfo GetV_JsonInfoFromJson(string JsonStr);
    }
}
