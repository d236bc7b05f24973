/*
 * ResetType is a flags value, so one command can reset several revisions; for example, 3 resets
 * the exported and imported revisions.
 */
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.ServerCommands.Parameters
{
	/// <summary>
	/// Параметры сброса ревизий обмена.
	/// </summary>
	[DataContract]
	public class ResetExchangeStateParameters
	{
		[DataMember(Name = "resetType", IsRequired = true)]
		public ResetExchangeStateType ResetType { get; set; }
	}
}
