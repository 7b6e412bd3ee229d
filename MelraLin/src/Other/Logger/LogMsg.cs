using System;

namespace MelraLin.Other.Logger
{
    public class LogMsg
    {
        public static void PLog(string LogStr)
        {
            bool b = false;
#if DEBUG
            b = true;
#endif
            if (b)
                System.Console.WriteLine(LogStr);
        }
    }
}
