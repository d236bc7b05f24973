using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Guests
{
	/// <summary>
	/// Ответ пакетной синхронизации сущностей.
	/// </summary>
	[DataContract]
	public class BatchedSynchronizeResponse
	{
	}
}
