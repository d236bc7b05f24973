using System;
using RabbitMQ.Client;
using RabbitMQ.Client.Exceptions;

namespace RabbitMqClient
{
	/// <summary>
	/// One shared broker connection, opened on first use and recovered by the client after a loss.
	/// Without a URI (none given and no custom one set) every use fails with RabbitMqConnectionException.
	/// </summary>
	public class RabbitMqConnectionContainer : IDisposable
	{
		private readonly object syncObj = new object();
		private Uri uri;
		private IConnection connection;

		public RabbitMqConnectionContainer()
		{
		}

		public RabbitMqConnectionContainer(Uri uri)
		{
			this.uri = uri;
		}

		/// <summary>
		/// Replaces the broker URI; the next use connects to it.
		/// </summary>
		public void InitCustomMqConnection(Uri customUri)
		{
			lock (syncObj)
			{
				CloseConnection();
				uri = customUri;
			}
		}

		public IModel CreateModel()
		{
			try
			{
				return GetConnection().CreateModel();
			}
			catch (AlreadyClosedException e)
			{
				throw new RabbitMqConnectionException("RabbitMQ connection is closed.", e);
			}
		}

		private IConnection GetConnection()
		{
			lock (syncObj)
			{
				if (connection != null)
					return connection;
				if (uri == null)
					throw new RabbitMqConnectionException("RabbitMQ connection is not configured.");
				try
				{
					var factory = new ConnectionFactory { Uri = uri, AutomaticRecoveryEnabled = true, RequestedConnectionTimeout = TimeSpan.FromSeconds(10) };
					return connection = factory.CreateConnection();
				}
				catch (BrokerUnreachableException e)
				{
					throw new RabbitMqConnectionException($"RabbitMQ broker {uri.Host}:{uri.Port} is unreachable.", e);
				}
			}
		}

		private void CloseConnection()
		{
			connection?.Dispose();
			connection = null;
		}

		public void Dispose()
		{
			lock (syncObj)
				CloseConnection();
		}
	}
}
