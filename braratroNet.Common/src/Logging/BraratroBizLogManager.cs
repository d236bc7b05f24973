/*
 * Wraps each log4net logger in Log, which adds the exception-first Error overload by forwarding to
 * log4net's message-first Error.
 */
using System;
using log4net.Core;

namespace braratroNet.Common.Logging
{
	public static class BraratroBizLogManager
	{
		public static ILog GetLogger(Type type)
		{
			return new Log(log4net.LogManager.GetLogger(type).Logger);
		}

		private sealed class Log : LogImpl, ILog
		{
			public Log(ILogger logger) : base(logger)
			{
			}

			public void Error(Exception exception, string message)
			{
				Error(message, exception);
			}
		}
	}
}
