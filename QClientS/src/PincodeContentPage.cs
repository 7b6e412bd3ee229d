namespace QClientS
{
    /// <summary>
    /// 该枚举类标志着识别码输入界面的状态
    /// </summary>
    public enum PincodeContentPage
    {
        /// <summary>
        /// Selects a pincode input page for six or eight characters.
        /// </summary>
        PAGE6, PAGE8
    }
}
