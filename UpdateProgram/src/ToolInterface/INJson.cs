/*
 * Two-step JSON contract: fetch the raw text from a URL, then parse it into a V_JsonInfo.
 */
using System;

namespace UpdateProgram.ToolInterface
{
    /// <summary>
    /// Runner treats a null or empty fetch and a null parse result as failures.
    /// </summary>
    interface INJson
    {     /// <summary>
    /// 获得Json文件的内容
    /// </summary>
    /// <param name="ServerUrl"></param>
    /// <returns></returns>
        String GetJsonFromServer(String ServerUrl);
        /// <summary>
        /// 以v_JsonInfo的模式返回jsonStr字符串
        /// </summary>
        /// <param name="JsonStr"></param>
        /// <returns></returns>
        ToolModel.V_JsonInfo GetV_JsonInfoFromJson(String JsonStr);
    }
}
