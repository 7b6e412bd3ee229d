namespace QClientS
{
    /// <summary>
    /// 该枚举类标志着扩展屏幕的模式
    /// </summary>
    public enum ExtendScreenMode
    {
        /// <summary>
        /// Which screen is captured; MAIN is 0 and EXTEND is 1, matching CaptureScreen's int.
        /// </summary>
        MAIN,EXTEND
    }
}
