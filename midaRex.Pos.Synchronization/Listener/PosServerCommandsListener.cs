/*
 * Listens on a RabbitMQ queue for command batches sent by the main server. Each batch runs through
 * CommandsProcessor against the shared server state, and the listener replies with the resulting
 * CommandsResponse as JSON. The queue name depends on the current session id, so the listener
 * restarts on every SessionStarted event. Failures are answered with an error CommandsResponse
 * built from the error text.
 */
using Quarimex.Pos.Domain;
using Quarimex.Server.Contracts.Data.Consts;
using Quarimex.Server.Contracts.Data.Synchronize.MainToPos;
using Quarimex.Server.Contracts.Data.Synchronize.PosToMain;
using Quarimex.Pos.Converters;
using midaRex.Pos.Synchronization.Services;
using RabbitMqClient;
using RabbitMqClient.Interfaces;
using braratroNet.Common;
using braratroNet.Common.Logging;

namespace midaRex.Pos.Synchronization.Listener
{
	class PosServerCommandsListener : AbstractRabbitMqListener
	{
		readonly PosServerState posServerState;
		readonly CommandsProcessor commandsProcessor;

		public PosServerCommandsListener(RabbitMqConnectionContainer rabbitMqConnectionContainer, PosServerState posServerState, CommandsProcessor commandsProcessor)
			: base(rabbitMqConnectionContainer, false)
		{
			this.posServerState = posServerState;
			this.commandsProcessor = commandsProcessor;
			posServerState.SessionStarted += (sender, args) => Restart();
		}

		protected override string QueueNameListener => string.Format(RabbitMq.PosCommandsQueueNameFormat, posServerState.SessionId);

		/// <summary>
		/// Non-durable, so the queue does not survive a broker restart.
		/// </summary>
		protected override bool QueueDurable => false;

		//Пометили авто-оудалением в надежде, что это нам позволит сохранить канал работоспособным. Основная проблема в том, что потребитель в текущем работающем соединении не перестаёт подаваться в бездействии.
		protected override bool AutoDelete => true;

		/// <summary>
		/// Deserializes the batch, processes it synchronously and returns the serialized response
		/// as the reply body. The correlation id and logger are not used here.
		/// </summary>
		protected override string GetResponse(string requestMessage, string correlationId, IRmqLogger logger)
		{
			var request = requestMessage.FromJson<CommandsRequest>();
			var response=commandsProcessor.ProcessServerCommands(request.Commands, posServerState);
			return response.ToJson();
		}

		protected override string GetFaultResponse(string errorText)
		{
			return CommandsResponse.CreateError(errorText).ToJson();
		}
	}
}
