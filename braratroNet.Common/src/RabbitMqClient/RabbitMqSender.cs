using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using braratroNet.Common;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using RabbitMQ.Client.Exceptions;
using RabbitMqClient.Interfaces;

namespace RabbitMqClient
{
	/// <summary>
	/// Sends JSON messages to a queue declared by its consumer (persistent when the queue is durable),
	/// and for request/reply waits on a response queue for the reply carrying the request's correlation id.
	/// </summary>
	public class RabbitMqSender : IRabbitMqSender
	{
		private readonly RabbitMqConnectionContainer connectionContainer;

		public RabbitMqSender(RabbitMqConnectionContainer connectionContainer)
		{
			this.connectionContainer = connectionContainer;
		}

		/// <summary>
		/// The response queue is declared with responseQueueArgs; unless <paramref name="expires"/> it is
		/// auto-deleted once this call stops consuming it, else it is left to expire by its arguments.
		/// A reply that does not come within responseTimeout throws TimeoutException.
		/// </summary>
		public TResponse RequestCommandAndReceiveResult<TRequest, TResponse>(string queueName, TRequest request,
			TimeSpan responseTimeout, long? timeToLive, int? deliveryAckTimeoutMs, string responseQueueName,
			IDictionary<string, object> responseQueueArgs, IRmqLogger logger, bool uploadQueueDurable,
			bool verifyResonseQueueExisting, bool expires)
		{
			try
			{
				using (var channel = connectionContainer.CreateModel())
				{
					channel.QueueDeclare(responseQueueName, false, false, !expires, responseQueueArgs);
					if (verifyResonseQueueExisting)
						channel.QueueDeclarePassive(responseQueueName);
					var correlationId = Guid.NewGuid().ToString();
					var reply = new TaskCompletionSource<string>();
					var consumer = new EventingBasicConsumer(channel);
					consumer.Received += (sender, args) =>
					{
						if (args.BasicProperties.CorrelationId == correlationId)
							reply.TrySetResult(Encoding.UTF8.GetString(args.Body.ToArray()));
					};
					channel.BasicConsume(responseQueueName, true, consumer);

					var properties = channel.CreateBasicProperties();
					properties.CorrelationId = correlationId;
					properties.ReplyTo = responseQueueName;
					Publish(channel, queueName, request, properties, timeToLive, uploadQueueDurable, deliveryAckTimeoutMs, logger);

					if (!reply.Task.Wait(responseTimeout))
					{
						logger.Error($"No response from queue {queueName} within {responseTimeout}.");
						throw new TimeoutException($"No response from queue {queueName} within {responseTimeout}.");
					}
					logger.Debug($"Response received on queue {responseQueueName}.");
					return reply.Task.Result.FromJson<TResponse>();
				}
			}
			catch (AlreadyClosedException e)
			{
				throw new RabbitMqConnectionException("RabbitMQ connection was lost.", e);
			}
		}

		public void Send<TRequest>(string queueName, TRequest request, long? timeToLive, IRmqLogger logger, bool durable)
		{
			try
			{
				using (var channel = connectionContainer.CreateModel())
					Publish(channel, queueName, request, channel.CreateBasicProperties(), timeToLive, durable, null, logger);
			}
			catch (AlreadyClosedException e)
			{
				throw new RabbitMqConnectionException("RabbitMQ connection was lost.", e);
			}
		}

		private static void Publish<TRequest>(IModel channel, string queueName, TRequest request, IBasicProperties properties,
			long? timeToLive, bool durable, int? deliveryAckTimeoutMs, IRmqLogger logger)
		{
			properties.ContentType = "application/json";
			properties.Persistent = durable;
			if (timeToLive.HasValue)
				properties.Expiration = timeToLive.Value.ToString();
			if (deliveryAckTimeoutMs.HasValue)
				channel.ConfirmSelect();
			channel.BasicPublish("", queueName, properties, Encoding.UTF8.GetBytes(request.ToJson()));
			if (deliveryAckTimeoutMs.HasValue)
				channel.WaitForConfirmsOrDie(TimeSpan.FromMilliseconds(deliveryAckTimeoutMs.Value));
			logger.Debug($"Message sent to queue {queueName}.");
		}
	}
}
