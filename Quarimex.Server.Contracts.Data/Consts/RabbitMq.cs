namespace Quarimex.Server.Contracts.Data.Consts
{
	/// <summary>
	/// Очереди RabbitMQ обмена POS с главным сервером; времена в миллисекундах.
	/// </summary>
	public static class RabbitMq
	{
		public const string UniformSynchronizeQueueName = "quarimex.synchronize.uniform";
		public const bool SynchronizeQueueDurable = true;
		public const long DefaultSynchronizeTimeout = 60000;
		public const long DefaultSynchronizeTtl = 60000;
		public const int DefaultSynchronizeResponseQueueExpires = 120000;

		public const string GetCommandsQueueName = "quarimex.commands.get";
		public const bool GetCommandsQueueDurable = true;
		public const long DefaultGetCommandsTimeout = 30000;
		public const long DefaultGetCommandsTtl = 30000;
		public const int DefaultGetCommandsResponseQueueExpires = 60000;

		/// <summary>
		/// Очередь команд сессии POS; {0} - идентификатор сессии.
		/// </summary>
		public const string PosCommandsQueueNameFormat = "quarimex.pos.commands.{0}";
	}
}
