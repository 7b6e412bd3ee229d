namespace QClientS
{
    /// <summary>
    /// 该枚举类标志着编码算法的类型
    /// </summary>
    public enum EncodingAlgorithm
    {
        /// <summary>
        /// Video encoder choice; the order gives X264 as 0 and OPENH264 as 1.
        /// </summary>
        X264, OPENH264
    }
}
