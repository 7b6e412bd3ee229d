/*
 * Gives network states explicit integer values: ERROR -1, DISCONNECTED 0, CONNECTED 1.
 */
namespace QClientS
{
    /// <summary>
    /// 该枚举类标志着投射中的网络状态
    /// </summary>
    public enum InternetSituation
    {
        ERROR = -1, DISCONNECTED = 0, CONNECTED = 1
    }
}
