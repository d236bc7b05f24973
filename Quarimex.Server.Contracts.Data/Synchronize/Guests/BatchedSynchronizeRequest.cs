using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Guests
{
	/// <summary>
	/// Запрос пакетной синхронизации сущностей.
	/// </summary>
	[DataContract]
	public class BatchedSynchronizeRequest
	{
		/// <summary>
		/// Что POS уже получил по каждому типу сущностей.
		/// </summary>
		[DataMember(Name = "knownEntitiesInfo", IsRequired = true)]
		public BatchKnownEntitiesInfo[] KnownEntitiesInfo { get; set; }

		/// <summary>
		/// Ещё не отправленные транзакции.
		/// </summary>
		[DataMember(Name = "transactions", IsRequired = true)]
		public Transaction.LightweightTransaction[] Transactions { get; set; }
	}
}
