using System;

namespace RabbitMqClient
{
	/// <summary>
	/// The broker cannot be reached (not configured, refused, or the connection was lost).
	/// </summary>
	public class RabbitMqConnectionException : Exception
	{
		public RabbitMqConnectionException(string message, Exception innerException = null) : base(message, innerException)
		{
		}
	}
}
