using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using braratroNet.Common.Logging;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using RabbitMqClient.Interfaces;

namespace RabbitMqClient
{
	/// <summary>
	/// Consumes its queue and answers each message to its reply-to queue with the same correlation id.
	/// A failed request is answered with GetFaultResponse. If the broker cannot be reached at start,
	/// listening is retried every ReconnectInterval. Restart moves it to the queue QueueNameListener names then.
	/// </summary>
	public abstract class AbstractRabbitMqListener : IDisposable
	{
		private static readonly ILog Log = BraratroBizLogManager.GetLogger(typeof(AbstractRabbitMqListener));
		private readonly RabbitMqConnectionContainer connectionContainer;
		private readonly bool autoAck;
		private readonly object syncObj = new object();
		private IModel channel;
		private Timer retryTimer;

		protected AbstractRabbitMqListener(RabbitMqConnectionContainer connectionContainer, bool autoAck)
		{
			this.connectionContainer = connectionContainer;
			this.autoAck = autoAck;
		}

		public TimeSpan ReconnectInterval { get; set; } = TimeSpan.FromSeconds(30);

		protected abstract string QueueNameListener { get; }

		protected virtual bool QueueDurable => true;

		protected virtual bool AutoDelete => false;

		protected abstract string GetResponse(string requestMessage, string correlationId, IRmqLogger logger);

		protected abstract string GetFaultResponse(string errorText);

		public void Start()
		{
			var queueName = QueueNameListener;
			try
			{
				var model = connectionContainer.CreateModel();
				model.QueueDeclare(queueName, QueueDurable, false, AutoDelete, null);
				var consumer = new EventingBasicConsumer(model);
				consumer.Received += (sender, args) => { lock (syncObj) OnReceived(model, queueName, args); };
				model.BasicConsume(queueName, autoAck, consumer);
				channel = model;
				Log.Debug($"Listening on queue {queueName}.");
			}
			catch (RabbitMqConnectionException e)
			{
				Log.Warn($"Cannot listen on queue {queueName}, retrying in {ReconnectInterval}.", e);
				retryTimer = new Timer(state => Start(), null, ReconnectInterval, Timeout.InfiniteTimeSpan);
			}
		}

		private void OnReceived(IModel model, string queueName, BasicDeliverEventArgs args)
		{
			var correlationId = args.BasicProperties.CorrelationId;
			var logger = new RmqSimpleLogger(Log, queueName, Guid.TryParse(correlationId, out var id) ? id : Guid.Empty);
			string response;
			try
			{
				response = GetResponse(Encoding.UTF8.GetString(args.Body.ToArray()), correlationId, logger);
			}
			catch (Exception e)
			{
				logger.Error("Request processing failed.", e);
				response = GetFaultResponse(e.Message);
			}
			if (!string.IsNullOrEmpty(args.BasicProperties.ReplyTo))
			{
				var properties = model.CreateBasicProperties();
				properties.CorrelationId = correlationId;
				properties.ContentType = "application/json";
				model.BasicPublish("", args.BasicProperties.ReplyTo, properties, Encoding.UTF8.GetBytes(response));
			}
			if (!autoAck)
				model.BasicAck(args.DeliveryTag, false);
		}

		/// <summary>
		/// Listens anew once the message in hand (if any) is answered; a listener that is not listening
		/// reads the queue name when its start or retry comes.
		/// </summary>
		public void Restart()
		{
			Task.Run(() =>
			{
				lock (syncObj)
				{
					if (channel == null)
						return;
					Stop();
					Start();
				}
			});
		}

		public void Stop()
		{
			retryTimer?.Dispose();
			channel?.Dispose();
			channel = null;
		}

		public void Dispose()
		{
			Stop();
		}
	}
}
