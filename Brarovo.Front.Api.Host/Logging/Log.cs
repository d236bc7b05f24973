/*
 * Sets up log4net for the host process and exposes Info, Warn and Error over one logger. The
 * constructor builds the appender list, attaches it through BasicConfigurator and activates each
 * appender before taking the logger. Dispose shuts log4net down. The class derives from
 * MarshalByRefObject with an unlimited lease, so code in another application domain can keep
 * calling it through a proxy, while the writes run in the domain that created it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Lifetime;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace Brarovo.Front.Api.Host.Logging
{
    internal sealed class Log : MarshalByRefObject, IDisposable
    {
        #region Construction

        public Log(string logFilePath, bool hasWindow)
        {
            if (logFilePath == null)
                throw new ArgumentNullException("logFilePath");

            // ToArray materializes the iterator once, so the same appender instances are both
            // configured and activated.
            var appenders = GetAppenders(logFilePath, hasWindow).ToArray();
            BasicConfigurator.Configure(appenders);
            foreach (var appender in appenders)
                appender.ActivateOptions();

            // The logger comes from the repository of the assembly that called this constructor,
            // under an empty name.
            this.log = LoggerManager.GetLogger(Assembly.GetCallingAssembly(), String.Empty);
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            LogManager.Shutdown();
        }

        #endregion

        #region MarshalByRefObject

        /// <summary>
        /// Бессрочная аренда.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // Null means the remoting lease never expires, so a proxy held in the plugin domain
            // stays usable for the whole run.
            return null;
        }

        #endregion

        #region Public methods

        public void Info(string message)
        {
            if (message == null)
                throw new ArgumentNullException("message");

            Write(Level.Info, message);
        }

        public void Warn(string message)
        {
            if (message == null)
                throw new ArgumentNullException("message");

            Write(Level.Warn, message);
        }

        public void Error(string message)
        {
            if (message == null)
                throw new ArgumentNullException("message");

            Write(Level.Error, message);
        }

        #endregion

        #region Private methods

        private void Write(Level level, string message)
        {
            // Passing typeof(Log) as the boundary type lets log4net skip this class's frames when
            // it records caller location.
            log.Log(typeof(Log), level, message, null);
        }

        /// <summary>
        /// Console output is added only when a visible window exists, and debug output only under
        /// an attached debugger. The rolling file appender is always yielded last. For example, a
        /// hidden window with no debugger gives just the file appender.
        /// </summary>
        private static IEnumerable<AppenderSkeleton> GetAppenders(string logFilePath, bool hasWindow)
        {
            // If has window, log will be sent to STDOUT
            if (hasWindow)
                yield return new ConsoleAppender
                {
                    Layout = new PatternLayout("[%date{HH:mm:ss,fff}] %5p [%2t] - %m%n"),
                };

            // If debugging, log will be displayed in VS output window
            if (System.Diagnostics.Debugger.IsAttached)
                yield return new DebugAppender
                {
                    Layout = new PatternLayout("[%date{HH:mm:ss,fff}] %5p [%2t] - %m%n"),
                };

            const int maxLogFilesCount = 90;

            // The file layout adds the calendar date, while the console and debug layouts print
            // only the time of day.
            var fileAppender = new ZippedRollingFileAppender(true, maxLogFilesCount)
            {
                File = logFilePath,
                Layout = new PatternLayout("[%date{yyyy-MM-dd HH:mm:ss,fff}] %5p [%2t] - %m%n"),
                LockingModel = new ZippedRollingFileAppender.ExclusiveLock()
            };

            yield return fileAppender;
        }

        #endregion

        private readonly ILogger log;
    }
}
