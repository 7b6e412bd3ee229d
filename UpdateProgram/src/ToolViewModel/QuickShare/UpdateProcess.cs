/*
 * Names the three update stages, JSON fetch, download and unzip, valued 0 to 2.
 */
using UpdateProgram.ToolViewModel.QuickShare;

namespace UpdateProgram.ToolViewModel.QuickShare
{
    public enum UpdateProcess
    {
        JSONPROCESS = 0,
        DOWNLOADPROCESS = 1,
        ZIPPROCESS = 2,
    }
}
