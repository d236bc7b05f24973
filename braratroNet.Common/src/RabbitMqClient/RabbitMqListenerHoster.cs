using System;
using System.Collections.Generic;
using System.Linq;

namespace RabbitMqClient
{
	/// <summary>
	/// Holds the service's listeners; starts them together and stops them when disposed.
	/// </summary>
	public class RabbitMqListenerHoster : IDisposable
	{
		public RabbitMqListenerHoster()
		{
		}

		public RabbitMqListenerHoster(IEnumerable<AbstractRabbitMqListener> listeners)
		{
			Listeners = listeners.ToList();
		}

		public IList<AbstractRabbitMqListener> Listeners { get; set; } = new List<AbstractRabbitMqListener>();

		public void StartAll()
		{
			foreach (var listener in Listeners)
				listener.Start();
		}

		public void Dispose()
		{
			foreach (var listener in Listeners)
				listener.Dispose();
		}
	}
}
