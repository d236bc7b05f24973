/*
 * Contract for putting a request on a named queue, either just sending it or sending it and
 * waiting for a typed reply on a response queue.
 */
using System;
using System.Collections.Generic;

namespace RabbitMqClient.Interfaces
{
	public interface IRabbitMqSender
	{
		TResponse RequestCommandAndReceiveResult<TRequest, TResponse>(string queueName, TRequest request,
			TimeSpan responseTimeout, long? timeToLive, int? deliveryAckTimeoutMs, string responseQueueName,
			IDictionary<string, object> responseQueueArgs, IRmqLogger logger, bool uploadQueueDurable,
			bool verifyResonseQueueExisting, bool expires);

		void Send<TRequest>(string queueName, TRequest request, long? timeToLive, IRmqLogger logger, bool durable);
	}
}
