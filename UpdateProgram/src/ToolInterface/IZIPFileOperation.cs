/*
 * Unzip contract whose boolean result lets a caller stop before it advances the update stage.
 */
using System;
using UpdateProgram.ToolViewModel.QuickShare;

namespace UpdateProgram.ToolInterface
{
    /// <summary>
    /// Runner always passes an empty password and overwrite set to true, and passes null for the
    /// view model from its parameterless overload.
    /// </summary>
    interface IZIPFileOperation
    {
        /// <summary>
        /// 解压到某个目录或者当前目录
        /// </summary>
        /// <param name="zipFilePath"></param>
        /// <param name="targetDirectory"></param>
        /// <param name="ZipPassword"></param>
        /// <param name="ifOverwrite"></param>
        bool UnZip(String zipFilePath, String targetDirectory, String ZipPassword,
            bool ifOverwrite, UpdateProcessViewModel processViewModel);

    }
}
