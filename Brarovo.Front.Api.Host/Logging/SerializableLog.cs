/*
 * Adapts the host Log to the V4, V5 and V6 logging interfaces, so one object can be handed to
 * every plugin context. The class is serializable, but its Log field is a MarshalByRefObject. So
 * when an instance crosses into the plugin domain, the copy carries a proxy, and every message
 * still reaches the host's log4net appenders. Each Format overload builds its text with
 * string.Format and then goes through Info, Warn or Error, which forward to Log.
 */
using System;

namespace Brarovo.Front.Api.Host.Logging
{
    /// <summary>
    /// Передаёт сообщение в основной лог.
    /// </summary>
    [Serializable]
    internal sealed class SerializableLog : V4.ILog, V5.ILog, V6.ILog
    {
        #region Construction

        public SerializableLog(Log log)
        {
            if (log == null)
                throw new ArgumentNullException("log");
            this.log = log;
        }

        #endregion

        #region ILog

        /// <summary>
        /// A null message is rejected by Log.Info with ArgumentNullException.
        /// </summary>
        public void Info(string message)
        {
            log.Info(message);
        }

        /// <summary>
        /// A format string whose placeholders don't match the arguments throws FormatException
        /// before anything is logged.
        /// </summary>
        public void InfoFormat(string format, object arg)
        {
            Info(string.Format(format, arg));
        }

        public void InfoFormat(string format, object arg0, object arg1)
        {
            Info(string.Format(format, arg0, arg1));
        }

        public void InfoFormat(string format, object arg0, object arg1, object arg2)
        {
            Info(string.Format(format, arg0, arg1, arg2));
        }

        public void InfoFormat(string format, params object[] args)
        {
            Info(string.Format(format, args));
        }

        public void Warn(string message)
        {
            log.Warn(message);
        }

        public void WarnFormat(string format, object arg)
        {
            Warn(string.Format(format, arg));
        }

        public void WarnFormat(string format, object arg0, object arg1)
        {
            Warn(string.Format(format, arg0, arg1));
        }

        public void WarnFormat(string format, object arg0, object arg1, object arg2)
        {
            Warn(string.Format(format, arg0, arg1, arg2));
        }

        public void WarnFormat(string format, params object[] args)
        {
            Warn(string.Format(format, args));
        }

        public void Error(string message)
        {
            log.Error(message);
        }

        /// <summary>
        /// For example, the message "Couldn't dispose plugin:" is written on its own line, followed
        /// by exception.ToString() with type, message and stack trace.
        /// </summary>
        public void Error(string message, Exception exception)
        {
            if (message == null)
                throw new ArgumentNullException("message");
            if (exception == null)
                throw new ArgumentNullException("exception");

            // In general, exception.ToString() is enough, but additional message might help developers find the error.
            Error(message + Environment.NewLine + exception);
        }

        public void ErrorFormat(string format, object arg)
        {
            Error(string.Format(format, arg));
        }

        public void ErrorFormat(string format, object arg0, object arg1)
        {
            Error(string.Format(format, arg0, arg1));
        }

        public void ErrorFormat(string format, object arg0, object arg1, object arg2)
        {
            Error(string.Format(format, arg0, arg1, arg2));
        }

        public void ErrorFormat(string format, params object[] args)
        {
            Error(string.Format(format, args));
        }

        #endregion

        #region Private fields

        /// <summary>
        /// Crosses domains as a remoting reference because Log derives from MarshalByRefObject.
        /// </summary>
        private readonly Log log;

        #endregion
    }
}
