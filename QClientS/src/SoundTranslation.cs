namespace QClientS
{
    /// <summary>
    /// 该枚举类标志着声音投射的状态
    /// </summary>
    public enum SoundTranslation
    {
        /// <summary>
        /// OPEN is 0 and CLOSE is 1, so it does not map straight to TransmitAudio's bool.
        /// </summary>
        OPEN, CLOSE
    }
}
