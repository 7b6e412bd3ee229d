/*
 * Holds two shared static values, which start at false and zero.
 */
namespace UpdateProgram.FlagValues
{
    public class ProcessFlag
    {
        public static bool IfUpdateProgramExists = false;

        public static double BottomWidth = 0;
    }
}
