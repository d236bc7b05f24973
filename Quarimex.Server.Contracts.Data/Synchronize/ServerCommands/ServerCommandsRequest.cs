/*
 * Carries what a POS sends when it asks the main server for its commands: its identity and
 * session, machine and assembly, exchange info for two channels, and the command revision it
 * already knows. Every value is set once, through the constructor, and is serialized under the
 * camel-case names of the data contract. The correlation id required by ICorrelationId is created
 * per instance and kept outside the contract.
 */
using System;
using System.Runtime.Serialization;
using Quarimex.Server.Contracts.Data.Synchronize.PosToMain;
using Quarimex.Server.Contracts.Versioning;

namespace Quarimex.Server.Contracts.Data.Synchronize.ServerCommands
{
	/// <summary>
	/// Запрос команд главного сервера.
	/// </summary>
	[DataContract(Name = "serverCommandsRequest")]
	public class ServerCommandsRequest : ICorrelationId
	{
		/// <summary>
		/// lastConfirmedSessionId and knownCommandsRevision may be null when there is none. The
		/// other values are taken as given, without checks.
		/// </summary>
		public ServerCommandsRequest(GlobalContractsVersion contractsVersion, Guid posId, Guid? lastConfirmedSessionId, Guid sessionId,
		                             string machineName, string assemblyVersion, PosExchangeInfo syncExchangeInfo,
		                             PosExchangeInfo getCommandsExchangeInfo, long? knownCommandsRevision)
		{
			ContractsVersion = contractsVersion;
			PosId = posId;
			LastConfirmedSessionId = lastConfirmedSessionId;
			SessionId = sessionId;
			MachineName = machineName;
			AssemblyVersion = assemblyVersion;
			SyncExchangeInfo = syncExchangeInfo;
			GetCommandsExchangeInfo = getCommandsExchangeInfo;
			KnownCommandsRevision = knownCommandsRevision;
			// A new id for each constructed request. It has no DataMember attribute, so
			// serialization leaves it out.
			CorrelationId = Guid.NewGuid();
		}

		/// <summary>
		/// The setters are private, so outside the constructor only the serializer fills these
		/// members.
		/// </summary>
		[DataMember(Name = "contractsVersion", IsRequired = true)]
		public GlobalContractsVersion ContractsVersion { get; private set; }

		[DataMember(Name = "posId", IsRequired = true)]
		public Guid PosId { get; private set; }

		/// <summary>
		/// Not required on the wire; when it is absent, the value deserializes as null.
		/// </summary>
		[DataMember(Name = "lastConfirmedSessionId")]
		public Guid? LastConfirmedSessionId { get; private set; }

		[DataMember(Name = "sessionId", IsRequired = true)]
		public Guid SessionId { get; private set; }

		[DataMember(Name = "machineName")]
		public string MachineName { get; private set; }

		[DataMember(Name = "assemblyVersion")]
		public string AssemblyVersion { get; private set; }

		[DataMember(Name = "syncExchangeInfo")]
		public PosExchangeInfo SyncExchangeInfo { get; private set; }

		[DataMember(Name = "getCommandsExchangeInfo")]
		public PosExchangeInfo GetCommandsExchangeInfo { get; private set; }

		/// <summary>
		/// Ревизия последней выполненной команды.
		/// </summary>
		[DataMember(Name = "knownCommandsRevision")]
		public long? KnownCommandsRevision { get; private set; }

		/// <summary>
		/// Not a data member, as in UniformSynchronizeRequest.
		/// </summary>
		public Guid CorrelationId { get; private set; }
	}
}
