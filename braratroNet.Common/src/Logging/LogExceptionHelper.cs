using System;

namespace braratroNet.Common.Logging
{
	public static class LogExceptionHelper
	{
		/// <summary>
		/// Logs the message with the exception; an AggregateException is flattened first, so each
		/// inner failure is printed.
		/// </summary>
		public static void LogException(ILog log, string message, Exception exception)
		{
			log.Error(message, (exception as AggregateException)?.Flatten() ?? exception);
		}
	}
}
