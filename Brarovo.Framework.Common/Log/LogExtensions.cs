/*
 * Adds a trace level to log4net's ILog, which has no trace method, by going through its underlying
 * ILogger.
 */
using log4net;
using log4net.Core;

namespace Brarovo.Framework.Common.Log
{
    /// <summary>Trace level logging on log4net's ILog.</summary>
    public static class LogExtensions
    {
        public static void Trace(this ILog log, object message)
        {
            // Passing typeof(LogExtensions) as the boundary type makes log4net report the caller's
            // location, not this method's.
            log.Logger.Log(typeof(LogExtensions), Level.Trace, message, null);
        }

        public static void TraceFormat(this ILog log, string format, params object[] args)
        {
            // Checking the level first skips string.Format entirely when trace is off.
            if (log.Logger.IsEnabledFor(Level.Trace))
            {
                log.Trace(string.Format(format, args));
            }
        }
    }
}
