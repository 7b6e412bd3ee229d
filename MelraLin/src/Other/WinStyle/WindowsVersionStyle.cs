/*
 * Chooses a WPF theme resource address from the running Windows version. The major and minor
 * version numbers are joined into text such as "6.1" and matched against fixed version strings.
 * Only 5.1 and 6.1 produce an address, naming the Royale and Aero theme dictionaries; every other
 * version only logs a message and returns null.
 */
using MelraLin.Other.Logger;
using System;
using System.Windows;

namespace MelraLin.Other.WinStyle
{
    public class WindowsVersionStyle
    {
        private const string Windows2000 = "5.0";
        private const string WindowsXP = "5.1";
        private const string Windows2003 = "5.2";
        private const string Windows2008 = "6.0";
        private const string Windows7 = "6.1";
        private const string Windows8OrWindows81 = "6.2";
        private const string Windows10 = "10.0";
        public static Uri LocalSystemTheme()
        {
            Uri uri = null;
            //获取当前操作系统。
            OperatingSystem os = Environment.OSVersion;

            // For example, Windows 7 reports major version 6 and minor version 1, which gives
            // "6.1" and the Aero address.
            string versionNumber = os.Version.Major.ToString() + "." + os.Version.Minor.ToString();
            switch (versionNumber)
            {

                case Windows2000:
                    //win2000
                    break;
                case WindowsXP:
                    //winXP
                    uri = new Uri("/PresentationFramework.Royale, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35;component/themes/royale.normalcolor.xaml", UriKind.Relative);
                    LogMsg.PLog("当前操作系统:WinXP");
                    break;
                case Windows2003:
                    //win2003
                    break;
                case Windows2008:
                    //win2008
                    break;
                case Windows7:
                    //win7
                    uri = new Uri(" /PresentationFramework.Aero, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35;component/themes/aero.normalcolor.xaml ", UriKind.Relative);
                    LogMsg.PLog("当前操作系统:Win7");
                    break;
                case Windows8OrWindows81:
                    //win8
                    LogMsg.PLog("当前操作系统:Win8");
                    break;
                case Windows10:
                    //win10
                    LogMsg.PLog("当前操作系统:Win10");
                    break;
                default:
                    LogMsg.PLog("当前操作系统非当前主流操作系统");
                    break;
            }
            // The result is null for most versions, so any caller must check it before using it.
            return uri;
        }
    }
}
