namespace QClientS
{
    /// <summary>
    /// 该枚举类标志着鼠标加速的状态
    /// </summary>
    public enum MouseAccelerate
    {
        /// <summary>
        /// OPEN is 0 and CLOSE is 1, the opposite of a bool's true and false.
        /// </summary>
        OPEN, CLOSE
    }
}
