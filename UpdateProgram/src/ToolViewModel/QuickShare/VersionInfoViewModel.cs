/*
 * Declares an internal view model with no state, commands or work.
 */
using GalaSoft.MvvmLight.Command;
using UpdateProgram.ToolModel.QuickShare;

namespace UpdateProgram.ToolViewModel.QuickShare
{
    class VersionInfoViewModel
    {
        public VersionInfoViewModel()
        {
        }
    }
}
