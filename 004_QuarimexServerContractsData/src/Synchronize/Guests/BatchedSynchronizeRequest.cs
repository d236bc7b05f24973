using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Guests
{
	/// <summary>
	/// Запрос пакетной синхронизации сущностей.
	/// </summary>
	[DataContract]
	public class BatchedSynchronizeRequest
	{
	}
}
