namespace QClientS
{
    /// <summary>
    /// 该枚举类标志着编码算法是否自适应
    /// </summary>
    public enum EncodingAlgorithm_Auto
    {
        /// <summary>
        /// Whether the encoder is chosen automatically; YES is 0 and NO is 1.
        /// </summary>
        YES,NO
    }
}
