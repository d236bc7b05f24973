using System;
using braratroNet.Common.Logging;
using RabbitMqClient;
using Xunit;

namespace braratroNet.Common.Tests
{
	public class RabbitMqClientTests
	{
		class UpperListener : AbstractRabbitMqListener
		{
			public UpperListener(RabbitMqConnectionContainer container, string queue) : base(container, false) { QueueName = queue; }
			public string QueueName { get; }
			protected override string QueueNameListener => QueueName;
			protected override bool QueueDurable => false;
			protected override bool AutoDelete => true;
			protected override string GetResponse(string requestMessage, string correlationId, RabbitMqClient.Interfaces.IRmqLogger logger) =>
				requestMessage == "\"fail\"" ? throw new InvalidOperationException("failed") : requestMessage.FromJson<string>().ToUpper().ToJson();
			protected override string GetFaultResponse(string errorText) => ("fault: " + errorText).ToJson();
		}

		static readonly RmqSimpleLogger Logger = new RmqSimpleLogger(BraratroBizLogManager.GetLogger(typeof(RabbitMqClientTests)), "test", Guid.NewGuid());

		static string Request(RabbitMqConnectionContainer container, string queue, string request) =>
			new RabbitMqSender(container).RequestCommandAndReceiveResult<string, string>(queue, request, TimeSpan.FromSeconds(10), 10000, 5000,
				queue + "." + Guid.NewGuid(), RabbitMqUtils.ResponseQueueArgs(60000), Logger, false, true, false);

		[Fact]
		public void ListenerAnswersRequestsAndFaults()
		{
			using (var container = new RabbitMqConnectionContainer(new RabbitMqUriBuilder("amqp", "127.0.0.1", "guest", "guest", 5672).Uri))
			using (var hoster = new RabbitMqListenerHoster(new[] { new UpperListener(container, "test.upper." + Guid.NewGuid()) }))
			{
				hoster.StartAll();
				var queue = ((UpperListener)hoster.Listeners[0]).QueueName;
				Assert.Equal("HELLO", Request(container, queue, "hello"));
				Assert.Equal("fault: failed", Request(container, queue, "fail"));
			}
		}

		[Fact]
		public void ClosedBrokerPortThrowsConnectionException()
		{
			var container = new RabbitMqConnectionContainer();
			Assert.Throws<RabbitMqConnectionException>(() => Request(container, "test.none", "x"));
			container.InitCustomMqConnection(new Uri("amqp://guest:guest@127.0.0.1:1/"));
			Assert.Throws<RabbitMqConnectionException>(() => Request(container, "test.none", "x"));
			Assert.Throws<RabbitMqConnectionException>(() => new RabbitMqSender(container).Send("test.none", "x", null, Logger, false));
		}
	}
}
