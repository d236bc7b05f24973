using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Transaction
{
	/// <summary>
	/// Транзакция отмены оплаты с кошелька.
	/// </summary>
	[DataContract]
	public class CancelPayFromWalletTransaction : CancelMoneyWalletTransaction
	{
		/// <summary>
		/// Count is left null unless set after construction.
		/// </summary>
		public CancelPayFromWalletTransaction(Guid id, Guid parentTransactionId, Guid walletId, decimal sum, decimal? balanceBefore, DateTimeOffset createdOn)
			: base(id, parentTransactionId, walletId, sum, balanceBefore, createdOn)
		{
		}
		
		/// <summary>
		/// Количество оплат, после которых была записана данная транзакция.
		/// </summary>
		[DataMember(Name = "count")]
		public int? Count { get; set; }
	}
}
