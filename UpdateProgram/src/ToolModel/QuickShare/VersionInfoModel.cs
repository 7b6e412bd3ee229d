/*
 * Declares an empty internal class with no fields or methods.
 */
namespace UpdateProgram.ToolModel.QuickShare
{
    class VersionInfoModel
    {
    }
}
