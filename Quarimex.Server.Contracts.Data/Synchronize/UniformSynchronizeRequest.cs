/*
 * Bundles an entity batch and a settings request into one serialized message under the contract
 * name uniformSynchronizeRequest, with a correlation id generated on each construction.
 */
using System;
using System.Runtime.Serialization;
using Quarimex.Server.Contracts.Data.Synchronize.Guests;
using Quarimex.Server.Contracts.Data.Synchronize.Settings;

namespace Quarimex.Server.Contracts.Data.Synchronize
{
	/// <summary>
	/// Запрос синхронизации сущностей (транзакций гостей) и настроек.
	/// </summary>
	[DataContract(Name = "uniformSynchronizeRequest")]
	public class UniformSynchronizeRequest : ICorrelationId
	{
		public UniformSynchronizeRequest(BatchedSynchronizeRequest entities, SynchronizeSettingsRequest settings)
		{
			Entities = entities;
			Settings = settings;
			// Each instance gets a fresh id; CorrelationId is not a data member, so it stays in
			// process and the receiver does not get this value.
			CorrelationId = Guid.NewGuid();
		}

		private UniformSynchronizeRequest() {}

		/// <summary>
		/// Сущности.
		/// </summary>
		[DataMember(Name = "entities", IsRequired = true)]
		public BatchedSynchronizeRequest Entities { get; private set; }

		/// <summary>
		/// Настройки.
		/// </summary>
		[DataMember(Name = "settings", IsRequired = true)]
		public SynchronizeSettingsRequest Settings { get; private set; }

		public Guid CorrelationId { get; private set; }
	}
}
