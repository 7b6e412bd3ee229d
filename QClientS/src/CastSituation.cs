namespace QClientS
{
    /// <summary>
    /// 该枚举类标志着投射的工作模式
    /// </summary>
    public enum CastSituation
    {
        /// <summary>
        /// Working mode of a cast: connection, screen shooting or reverse mirroring.
        /// </summary>
        CONNECTION, SHOOTING, REVMORR
    }
}
