/*
 * Wraps two named log4net loggers. The one-argument WriteLog writes info to "loginfo", and the
 * two-argument one writes an error with its exception to "logerror", each only when that level is
 * enabled.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime;
using log4net;

namespace Tools
{
    class LogHelper
    {
        public static readonly ILog loginfo = LogManager.GetLogger("loginfo");
        public static readonly ILog logerror = LogManager.GetLogger("logerror");
        public static void WriteLog(string info)
        {
            if (loginfo.IsInfoEnabled)
            {
                loginfo.Info(info);
            }
        }
        public static void WriteLog(string info, Exception se)
        {
            if (logerror.IsErrorEnabled)
            {
                logerror.Error(info, se);
            }
        }
    }
}
