using System;

namespace RabbitMqClient
{
	/// <summary>
	/// Builds the broker URI (amqp or amqps) from its parts.
	/// </summary>
	public class RabbitMqUriBuilder
	{
		public RabbitMqUriBuilder(string protocol, string host, string login, string password, int port)
		{
			Uri = new UriBuilder(protocol, host, port)
			{
				UserName = Uri.EscapeDataString(login),
				Password = Uri.EscapeDataString(password)
			}.Uri;
		}

		public Uri Uri { get; }
	}
}
