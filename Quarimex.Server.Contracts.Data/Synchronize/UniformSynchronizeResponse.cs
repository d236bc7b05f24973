/*
 * Serialized response combining an entity batch, a settings response and a last-batch flag, all
 * required members; its contract name is synchronizeResponse, not the class name.
 */
using System.Runtime.Serialization;
using Quarimex.Server.Contracts.Data.Synchronize.Guests;
using Quarimex.Server.Contracts.Data.Synchronize.Settings;

namespace Quarimex.Server.Contracts.Data.Synchronize
{
	/// <summary>
	/// Ответ синхронизации сущностей (профилей гостей) и настроек.
	/// </summary>
	[DataContract(Name = "synchronizeResponse")]
	public class UniformSynchronizeResponse
	{
		/// <summary>
		/// Stores all three arguments as given, without null checks; unlike the request, it creates
		/// no correlation id.
		/// </summary>
		public UniformSynchronizeResponse(BatchedSynchronizeResponse entities, SynchronizeSettingsResponse settings, bool isLastBatch)
		{
			Entities = entities;
			Settings = settings;
			IsLastBatch = isLastBatch;
		}

		/// <summary>
		/// Сущности.
		/// </summary>
		[DataMember(Name = "entities", IsRequired = true)]
		public BatchedSynchronizeResponse Entities { get; set; }

		/// <summary>
		/// Настройки.
		/// </summary>
		[DataMember(Name = "settings", IsRequired = true)]
		public SynchronizeSettingsResponse Settings { get; set; }

		[DataMember(Name = "isLastBatch", IsRequired = true)]
		public bool IsLastBatch { get; set; }
	}
}
