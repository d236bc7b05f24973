/*
 * Two-level log sink that the RabbitMQ sender uses to report sends and failures.
 */
using System;

namespace RabbitMqClient.Interfaces
{
	public interface IRmqLogger
	{
		void Debug(string message);

		void Error(string message, Exception exception = null);
	}
}
