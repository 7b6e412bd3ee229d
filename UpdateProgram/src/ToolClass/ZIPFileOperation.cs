/*
 * Extracts a zip archive with SharpZipLib into a target folder and reports progress in the 70–100
 * band of the update bar, following the download's 30–70 band. Before anything is written, each
 * entry's folder and file path is resolved and compared with the target's full path, and entries
 * that would land outside the target are skipped. Any error ends extraction with false and leaves
 * the archive on disk. Only a full pass deletes version.txt from the target and then deletes the
 * archive itself.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using UpdateProgram.ToolInterface;
using UpdateProgram.ToolViewModel.QuickShare;

namespace UpdateProgram.ToolClass
{
    class ZIPFileOperation : IZIPFileOperation
    {
        public bool UnZip(string zipFilePath, string targetDirectory, string ZipPassword, Boolean ifOverwrite, UpdateProcessViewModel processViewModel)
        {
            Console.WriteLine("解压到目录：" + targetDirectory);

            //如果解压到的目录为空的话，则解压到当前目录目录之下
            if (targetDirectory == "")
                targetDirectory = FileAndDirectoryOperation.GetCurrentDirectory();
            //如果目标目录不存在，则，创建目录
            FileAndDirectoryOperation.CreateDirectory(targetDirectory);

            // The trailing backslash must be added before rootPath is computed. IsInsideDirectory
            // appends one to every path it checks, so the prefix test then matches C:\out\ and its
            // children but not a sibling folder such as C:\outside.
            if (!targetDirectory.EndsWith("\\"))
                targetDirectory = targetDirectory + "\\";

            String rootPath = Path.GetFullPath(targetDirectory);

            try
            {
                using (ZipInputStream zipInputStream = new ZipInputStream(File.OpenRead(zipFilePath)))
                {
                    Console.WriteLine("开始进行解压...");
                    // The password is set before the first GetNextEntry so that encrypted entries
                    // can be decoded as they are read.
                    zipInputStream.Password = ZipPassword;
                    ZipEntry zipEntry;

                    // i grows by 0.01 for every 2048-byte chunk across all entries, and percent =
                    // i / 1000 × 30 + 70. After 100 chunks i is 1.01, and the bar shows 70.03.
                    double i = 0.01;
                    double all = 1000.00;

                    while ((zipEntry = zipInputStream.GetNextEntry()) != null)
                    {
                        String directoryName = "";
                        String name = "";

                        name = zipEntry.Name;

                        // For a root-level entry such as a.txt, GetDirectoryName gives an empty
                        // string, so directoryName is just a backslash and the joined path still
                        // resolves to a file directly inside the target.
                        if (name != "")
                            directoryName = Path.GetDirectoryName(name) + "\\";

                        String fileName = Path.GetFileName(name); //获取除文件夹之外的文件

                        // Example: with rootPath C:\out\, an entry named ../x.txt resolves to C:\,
                        // fails the prefix test and is skipped, so nothing is created for it.
                        if (!IsInsideDirectory(rootPath, targetDirectory + directoryName) ||
                            (fileName != "" && !IsInsideDirectory(rootPath, targetDirectory + directoryName + fileName)))
                        {
                            Console.WriteLine("跳过目标目录之外的条目：" + name);
                            continue;
                        }

                        FileAndDirectoryOperation.CreateDirectory(targetDirectory + directoryName);//创建文件夹


                        // An empty fileName marks a folder entry, which needs only the
                        // CreateDirectory call above.
                        if (fileName != "")
                        {
                            // Data is written when the file is absent or ifOverwrite is true. An
                            // existing file with ifOverwrite false is left untouched, and this
                            // loop does not read that entry's bytes.
                            if (FileAndDirectoryOperation.IfExistsFile(targetDirectory + directoryName + fileName) && ifOverwrite == true || FileAndDirectoryOperation.IfExistsFile(targetDirectory + directoryName + fileName) == false)
                            {
                                FileStream fileStream = null;
                                try
                                {
                                    fileStream = File.Create(targetDirectory + directoryName + fileName);


                                    int size = 2048;
                                    byte[] data = new byte[2048];

                                    // Read returns up to 2048 bytes of the current entry's
                                    // uncompressed data and returns 0 at the end of that entry, so
                                    // each pass of this loop copies exactly one entry.
                                    while ((size = zipInputStream.Read(data, 0, data.Length)) > 0)
                                    {
                                        fileStream.Write(data, 0, size);

                                        i = i + 0.01; //i每次加0.01
                                        Console.WriteLine("当前i的值：" + i);
                                        Console.WriteLine("i/100:" + (i / all));
                                        double percent = Math.Round((i / all * 30) + 70, 2);
                                        Console.WriteLine("当前解压的百分比为：" + percent);
                                        processViewModel?.NowProcesser(percent);
                                    }
                                    fileStream.Close();
                                }
                                catch (Exception e)
                                {
                                    Console.WriteLine("当前解压的异常：" + e.Message);
                                    if (fileStream != null)
                                    {
                                        fileStream.Close();
                                    }
                                    // The half-written file is removed and the exception is
                                    // rethrown, so the outer catch returns false and no later
                                    // entry is extracted.
                                    FileAndDirectoryOperation.DeleteFile(targetDirectory + directoryName + fileName);
                                    throw;
                                }
                            }

                        }
                    }

                    zipInputStream.Close();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("解压到目录发生异常：" + e.Message);
                return false;
            }
            // This point is reached only after every entry has been processed, and both deletions
            // skip files that do not exist.
            FileAndDirectoryOperation.DeleteFile(targetDirectory + "version.txt");
            FileAndDirectoryOperation.DeleteFile(zipFilePath);
            return true;
        }

        /// <summary>
        /// Makes path absolute, gives it a trailing backslash, and tests whether it starts with
        /// rootPath, ignoring case as Windows paths do. A path equal to the root counts as inside.
        /// </summary>
        private static bool IsInsideDirectory(string rootPath, string path)
        {
            String fullPath = Path.GetFullPath(path);
            if (!fullPath.EndsWith("\\"))
                fullPath = fullPath + "\\";
            return fullPath.StartsWith(rootPath, StringComparison.OrdinalIgnoreCase);
        }
    }
}
