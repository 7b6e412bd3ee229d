/*
 * Keeps eleven settings in one INI file under the machine-wide application data folder, reading
 * and writing them through the Win32 profile-string calls. Every member shares the fixed file path
 * and one section named after the file, so all keys live under the section FileConfig. CheckFile
 * creates the folder and file when they are absent, grants broad access and seeds every key with
 * an empty value through WriteIntoFile. That inner call re-enters CheckFile, which now finds the
 * file and returns. ReadFile copies the stored values back into ref arguments, and most failures
 * are swallowed or only logged to the console.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

namespace RecordInformation
{
    public class DataBank
    {
        #region Save IP Format To File  

        /// <summary>
        /// Writes one key in one section, creating the section or key if it is missing and
        /// replacing any existing value.
        /// </summary>
        [DllImport("kernel32")]

        private static extern long WritePrivateProfileString(string section, string key, string val, string filepath);

        /// <summary>
        /// Copies at most size minus one characters plus a terminator into the buffer, and falls
        /// back to the default text when the key or section is absent.
        /// </summary>
        [DllImport("kernel32")]

        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retval, int size, string filePath);

        /// <summary>
        /// Built once when the class is first used, so the folder is resolved a single time for the
        /// whole process.
        /// </summary>
        private static string strFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\SelbeLix" + "\\" + "FileConfig.ini";
        /// <summary>
        /// Reassigned before each batch of reads or writes, so it never stays empty when the
        /// profile calls use it.
        /// </summary>
        private static string strSec = "";
        /// <summary>
        /// 创建文件
        /// </summary>
        /// <returns></returns>
        public static void CheckFile()
        {
            // Any failure is caught and ignored, such as lacking rights to create the folder or
            // change the access list, so callers cannot tell whether the file exists afterwards.
            try
            {
                Console.WriteLine("检查文件是否存在");
                if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\SelbeLix"))
                {
                    Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\SelbeLix");
                }
                Console.WriteLine("FilePath:" + strFilePath);
                if (!File.Exists(strFilePath))
                {
                    Console.WriteLine("文件不存在，开始创建文件...");
                    // Disposing at once releases the handle from File.Create, so the access-list
                    // change and the profile writes can open the file.
                    File.Create(strFilePath).Dispose();
                    FileInfo fileInfo = new FileInfo(strFilePath);
                    Console.WriteLine("设置Everyone权限");
                    System.Security.AccessControl.FileSecurity fileSecurity = fileInfo.GetAccessControl();
                    // These rules change only the in-memory security object; nothing reaches the
                    // file until SetAccessControl below.
                    fileSecurity.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule("Everyone", System.Security.AccessControl.FileSystemRights.FullControl, System.Security.AccessControl.AccessControlType.Allow));
                    Console.WriteLine("设置本用户" + Environment.UserName + "权限");
                    fileSecurity.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(Environment.UserName, System.Security.AccessControl.FileSystemRights.FullControl, System.Security.AccessControl.AccessControlType.Allow));
                    Console.WriteLine("设置Users权限");
                    fileSecurity.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule("Users", System.Security.AccessControl.FileSystemRights.FullControl, System.Security.AccessControl.AccessControlType.Allow));
                    fileInfo.SetAccessControl(fileSecurity); 
                    // Seeds all eleven keys with empty values. This re-enters CheckFile, which now
                    // sees the file and skips this branch, so the recursion stops after one level.
                    WriteIntoFile ("", "", "", "", "","", "", "", "", "", "");
                }
            }
            catch
            {}
        }
        /// <summary>
        /// IP数据填写存储
        /// </summary>
        public static void WriteIntoFile(string IP, string Port, string OpenH264_Or_X264,string Auto, string Home_Or_Extend, string TranslateSound, string MouseAcc, string SixPin, string EightPin, string ShootOrIndex, string Record_ConnectOrShooting)
        {

            // On first use this creates and seeds the file, and the writes below then overwrite
            // those empty values.
            CheckFile();
   
            try
            {
                // The section name is the file name without its extension, so FileConfig.ini gives
                // the section FileConfig.
                strSec = Path.GetFileNameWithoutExtension(strFilePath);


                WritePrivateProfileString(strSec, "IP", IP, strFilePath);
                WritePrivateProfileString(strSec, "Port", Port, strFilePath);
                WritePrivateProfileString(strSec, "OpenH264OrX264", OpenH264_Or_X264, strFilePath);
                WritePrivateProfileString(strSec, "Auto", Auto, strFilePath);
                WritePrivateProfileString(strSec, "HomeOrExtend", Home_Or_Extend, strFilePath);
                WritePrivateProfileString(strSec, "TranslateSound", TranslateSound, strFilePath);
                WritePrivateProfileString(strSec, "MouseAcc", MouseAcc, strFilePath);
                WritePrivateProfileString(strSec, "SixPin", SixPin, strFilePath);
                WritePrivateProfileString(strSec, "EightPin", EightPin, strFilePath);
                WritePrivateProfileString(strSec, "ShootOrIndex", ShootOrIndex, strFilePath);
                WritePrivateProfileString(strSec, "Record_ConnectOrShooting", Record_ConnectOrShooting, strFilePath);
                Console.WriteLine("文件写入完成");
            }
            catch(Exception)
            {
                Console.WriteLine("无此文件存在");
            }
        }

        /// <summary>
        /// 通过上下文件名读取该文件指定的内容
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private static string ContentValue(string Section, string key)
        {
            // The 1024-character buffer means a stored value longer than 1023 characters comes
            // back truncated.
            StringBuilder CaptionBuilder = new StringBuilder(1024);
            try
            {
                // A missing key yields the empty default, so callers cannot tell an absent key
                // from one stored as empty.
                GetPrivateProfileString(Section, key, "", CaptionBuilder, 1024, strFilePath);
            }
            catch
            { }
            return CaptionBuilder.ToString();
        }

        /// <summary>
        /// 读取文件内容
        /// </summary>
        /// <param name="IP"></param>
        /// <param name="Port"></param>
        /// <param name="OpenH264_Or_X264"></param>
        /// <param name="Auto"></param>
        /// <param name="Home_Or_Extend"></param>
        /// <param name="TranslateSound"></param>
        /// <param name="MouseAcc"></param>
        /// <param name="SixPin"></param>
        /// <param name="EightPin"></param>
        /// <param name="ShootOrIndex"></param>
        /// <param name="Record_ConnectOrShooting"></param>
        public static void ReadFile(ref string IP, ref string Port, ref string OpenH264_Or_X264, ref string Auto, ref string Home_Or_Extend, ref string TranslateSound, ref string MouseAcc, ref string SixPin, ref string EightPin, ref string ShootOrIndex, ref string Record_ConnectOrShooting)
            {
                // When the file is missing, the ref arguments keep whatever the caller passed in.
                if (File.Exists(strFilePath))
                {
                    try
                    {
                        strSec = Path.GetFileNameWithoutExtension(strFilePath);

                        IP = ContentValue(strSec, "IP");
                        Port = ContentValue(strSec, "Port");
                        OpenH264_Or_X264 = ContentValue(strSec, "OpenH264OrX264");
                        Auto = ContentValue(strSec, "Auto");
                        Home_Or_Extend = ContentValue(strSec, "HomeOrExtend");
                        TranslateSound = ContentValue(strSec, "TranslateSound");
                        MouseAcc = ContentValue(strSec, "MouseAcc");
                        SixPin = ContentValue(strSec, "SixPin");
                        EightPin = ContentValue(strSec, "EightPin");
                        ShootOrIndex = ContentValue(strSec, "ShootOrIndex");
                        Record_ConnectOrShooting = ContentValue(strSec, "Record_ConnectOrShooting");


                    }
                    catch
                    { }
                }
                else
                {
                    Console.WriteLine("不存在该文件开始新建文件");
                    // Creates and seeds the file but does not fill the ref arguments; only a later
                    // call reads the new empty values.
                    CheckFile();
                }
            }



        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="strPath"></param>
        public static void DeleteFile(string strPath)
        {
            // Works on the path it is given rather than the settings file path, and does nothing
            // when no file exists there.
            if (File.Exists(strPath))
            {
                File.Delete(strPath);
            }
        }

        #endregion
    }
}
