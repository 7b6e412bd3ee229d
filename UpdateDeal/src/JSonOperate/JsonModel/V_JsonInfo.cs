/*
 * Top-level shape of the server's JSON reply, filled by Newtonsoft.Json.
 */
namespace UpdateDeal.JSonOperate.JsonModel
{
    class V_JsonInfo
    {
        public string statusCode { get;set; }
        public string msg { get;set; }

        public LatestAppInfo latestAppInfo { get;set; }

    }
}
