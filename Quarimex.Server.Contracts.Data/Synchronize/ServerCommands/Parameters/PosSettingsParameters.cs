using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.ServerCommands.Parameters
{
	/// <summary>
	/// Настройки POS с главного сервера; null - настройка не меняется.
	/// </summary>
	[DataContract]
	public class PosSettingsParameters
	{
		[DataMember(Name = "guestsBatchSize")]
		public int? GuestsBatchSize { get; set; }

		[DataMember(Name = "offlineThreshold")]
		public int? OfflineThreshold { get; set; }

		[DataMember(Name = "sentDataExpirationPeriod")]
		public int? SentDataExpirationPeriod { get; set; }

		/// <summary>
		/// Таймаут синхронизации, мс.
		/// </summary>
		[DataMember(Name = "synchronizeTimeout")]
		public long? SynchronizeTimeout { get; set; }

		/// <summary>
		/// Время жизни запроса синхронизации, мс.
		/// </summary>
		[DataMember(Name = "synchronizeTtl")]
		public long? SynchronizeTtl { get; set; }
	}
}
