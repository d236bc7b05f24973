using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Transaction
{
	/// <summary>
	/// Запрос синхронизации транзакций.
	/// </summary>
	[DataContract]
	public class SynchronizeTransactionsRequest
	{
		/// <summary>
		/// Транзакции.
		/// </summary>
		[DataMember(Name = "transactions", IsRequired = true)]
		public Transaction[] Transactions { get; set; }
	}
}
