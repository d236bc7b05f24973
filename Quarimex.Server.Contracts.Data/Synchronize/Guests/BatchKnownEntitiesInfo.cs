/*
 * Revision-and-entity marker for one entity type. The POS sends it as what it already holds, and
 * the server returns it as the last of a batch.
 */
using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Guests
{
	/// <summary>
	/// Последняя известная ревизия и сущность одного типа.
	/// </summary>
	[DataContract]
	public class BatchKnownEntitiesInfo
	{
		/// <summary>
		/// All three members are required, so an entry missing any of them fails deserialization.
		/// </summary>
		[DataMember(Name = "entityType", IsRequired = true)]
		public BatchedEntityType EntityType { get; set; }

		[DataMember(Name = "knownRevision", IsRequired = true)]
		public long KnownRevision { get; set; }

		[DataMember(Name = "entityId", IsRequired = true)]
		public Guid EntityId { get; set; }
	}
}
