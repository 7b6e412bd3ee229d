/*
 * Prints log messages to the console only when the local flag in LogMsg is true.
 */
using System;
using System.Windows;

namespace QClientS
{
    class Logger
    {
       
        public static void LogMsg(string str)
        {
            bool LogFile = false;//日志文件写入开关，想写入日志就置为true，不想写日志就置为false
            if (LogFile)
                Console.WriteLine(str);
        }
    }
}
