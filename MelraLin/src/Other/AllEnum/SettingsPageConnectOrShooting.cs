/*
 * msgCP compares SettingValues.ConnectOrShooting with Shooting to choose the engine's connect
 * mode.
 */
namespace MelraLin.Other.AllEnum
{
    /// <summary>
    /// 连接后是否直接投屏，与SettingValues.Record_ConnectOrShooting中保存的0和1相同
    /// </summary>
    public enum SettingsPageConnectOrShooting
    {
        Connect = 0, Shooting = 1
    }
}
