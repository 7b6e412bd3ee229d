namespace UpdateDeal.JSonOperate.JsonModel
{
    public class LatestAppInfo
    {
        public string url { get; set; }//文件的存储地址
        public string note { get; set; }//更新的说明
        public string version { get; set; }//更新的具体版本
        /// <summary>
        /// Kept as a raw number; the program never converts it to a date.
        /// </summary>
        public long date { get; set; }//更新时间
    }
}
