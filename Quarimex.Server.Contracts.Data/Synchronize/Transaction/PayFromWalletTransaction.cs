using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Transaction
{
	/// <summary>
	/// Транзакция оплаты суммы с баланса заказа.
	/// </summary>
	[DataContract]
	public class PayFromWalletTransaction : MoneyWalletTransaction
	{
		public PayFromWalletTransaction(Guid id, Guid walletId, decimal sum, decimal? balanceBefore, DateTimeOffset createdOn)
			: base(id, walletId, sum, balanceBefore, createdOn)
		{
		}
		
		/// <summary>
		/// Null when the payment did not come from an external system.
		/// </summary>
		[DataMember(Name = "externalTransactionId")]
		public Guid? ExternalTransactionId { get; set; }

		/// <summary>
		/// Количество оплат, после которых была записана данная транзакция.
		/// </summary>
		[DataMember(Name = "count")]
		public int? Count { get; set; }
	}
}
