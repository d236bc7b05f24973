using System;
using braratroNet.Common.Logging;
using RabbitMqClient.Interfaces;

namespace RabbitMqClient
{
	/// <summary>
	/// Writes to the given log, each message prefixed with the operation and its correlation id.
	/// </summary>
	public class RmqSimpleLogger : IRmqLogger
	{
		private readonly ILog log;
		private readonly string prefix;

		public RmqSimpleLogger(ILog log, string operation, Guid correlationId)
		{
			this.log = log;
			prefix = $"[{operation} {correlationId}] ";
		}

		public void Debug(string message)
		{
			log.Debug(prefix + message);
		}

		public void Error(string message, Exception exception = null)
		{
			log.Error(prefix + message, exception);
		}
	}
}
