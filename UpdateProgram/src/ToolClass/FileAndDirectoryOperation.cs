/*
 * Static wrappers around System.IO that the download and unzip code use to test, create and remove
 * files and folders. Create and delete check for existence first, so calling them again on the
 * same path does nothing more. Deleting a missing file is never an error.
 */
using System;
using System.IO;

namespace UpdateProgram.ToolClass
{
    class FileAndDirectoryOperation
    {
        #region 文件夹帮助方法

        /// <summary>
        /// 判断文件夹是否存在
        /// </summary>
        /// <param name="DirectoryPath">文件夹的地址</param>
        /// <returns>真 or 假</returns>
        public static bool IfExistsDirectory(String DirectoryPath)
        {

            // Directory.Exists returns false rather than throwing for a null, empty or malformed
            // path, so callers get false for those paths too.
            if (Directory.Exists(DirectoryPath))
                //如果文件夹存在
                return true;
            else
                //如果文件夹不存在
                return false;

        }

        /// <summary>
        /// 创建文件夹
        /// </summary>
        /// <param name="DirectoryPath">文件夹的地址</param>
        public static void CreateDirectory(string DirectoryPath)
        {
            // Directory.CreateDirectory also creates any missing parent folders, so a nested path
            // such as a\b\c is made in one call.
            if (FileAndDirectoryOperation.IfExistsDirectory(DirectoryPath))
            {
                //如果文件夹存在
            }
            else
            {
                //如果不存在
                Directory.CreateDirectory(DirectoryPath);
            }
        }

        public static string GetCurrentDirectory()
        {
            // Returns the process's working directory, which UnZip uses when it is given no target
            // folder.
            return Directory.GetCurrentDirectory();
        }

        #endregion


        #region 文件帮助

        #region 查

        /// <summary>
        /// 判断文件是否存在
        /// </summary>
        /// <param name="FilePath">文件地址</param>
        /// <returns>真 or 假</returns>
        public static bool IfExistsFile(String FilePath)
        {
            if (File.Exists(FilePath))
            {
                return true;
            }
            else
                return false;
        }
        #endregion


        #region 增

        /// <summary>
        /// 创建文件
        /// </summary>
        /// <param name="FilePath">路径，到文件</param>
        public static void CreateFile(String FilePath)
        {
            if (FileAndDirectoryOperation.IfExistsFile(FilePath))
            {
                return;
            }
            else
            {
                // File.Create returns an open stream. Closing it at once leaves an empty file and
                // releases the handle, so the file can be written or deleted later.
                System.IO.File.Create(FilePath).Close();
            }
        }


        #endregion


        #region 删
        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="FilePath"></param>
        public static void DeleteFile(string FilePath)
        {
            if (FileAndDirectoryOperation.IfExistsFile(FilePath))
            {
                System.IO.File.Delete(FilePath);
            }
        }
        #endregion

        #endregion
    }

}
