// Stand-in for the main server: one of its RabbitMQ queues, each message handed to the given handler
// and its answer sent to the message's reply-to queue.
using System;
using braratroNet.Common;
using RabbitMqClient;
using RabbitMqClient.Interfaces;

namespace MainServer
{
	class MainListener : AbstractRabbitMqListener
	{
		readonly string queueName;
		readonly bool durable;
		readonly Func<string, string> handler;

		public MainListener(RabbitMqConnectionContainer container, string queueName, bool durable, Func<string, string> handler)
			: base(container, false)
		{
			this.queueName = queueName;
			this.durable = durable;
			this.handler = handler;
		}

		protected override string QueueNameListener => queueName;

		protected override bool QueueDurable => durable;

		protected override string GetResponse(string requestMessage, string correlationId, IRmqLogger logger) => handler(requestMessage);

		protected override string GetFaultResponse(string errorText) =>
			new Quarimex.Server.Contracts.Data.Synchronize.MainToPos.ServerToPosResponse { Status = Quarimex.Server.Contracts.ResponseStatus.Failed, ErrorText = errorText }.ToJson();
	}
}
