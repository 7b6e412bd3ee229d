namespace QClientS
{
    /// <summary>
    /// 该枚举类标志着投屏引擎通过回调MsgCenterProcess发来的消息类型
    /// </summary>
    public enum CastMessage : uint
    {
        /// <summary>
        /// Numbered from 1 as the engine sends them; a found device is written into the buffer at
        /// CastValues.g_device_IntPtr before DEVICE_FOUND.
        /// </summary>
        DEVICE_FOUND = 1,
        QUERY_FOUND, QUERY_NOT_FOUND,
        DETECT_FOUND, DETECT_NOT_FOUND,
        CONNECTED, PASSWORD_WANTED, PASSWORD_RIGHT, PASSWORD_WRONG,
        CASTING_STARTED, CASTING_STOPPED,
        REVMIRROR_READY,
        DISCONNECTED
    }
}
