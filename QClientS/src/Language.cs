namespace QClientS
{
    /// <summary>
    /// 该枚举类标志着投射中的语言状态
    /// </summary>
    public enum Language
    {
        /// <summary>
        /// Interface language; CHINESE is 0 and ENGLISH is 1.
        /// </summary>
        CHINESE, ENGLISH
    }
}
