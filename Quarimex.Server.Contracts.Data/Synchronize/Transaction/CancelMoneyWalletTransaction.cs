using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Transaction
{
	/// <summary>
	/// Транзакция отмены транзакции с кошельком с денежным балансом.
	/// </summary>
	[DataContract]
	public abstract class CancelMoneyWalletTransaction : MoneyWalletTransaction
	{
		/// <summary>
		/// Sum and balance refer to the cancelled operation; ParentTransactionId links it to that
		/// operation.
		/// </summary>
		protected CancelMoneyWalletTransaction(Guid id, Guid parentTransactionId, Guid walletId, decimal sum, decimal? balanceBefore, DateTimeOffset createdOn)
			: base(id, walletId, sum, balanceBefore, createdOn)
		{
			ParentTransactionId = parentTransactionId;
		}
		
		/// <summary>
		/// Идентификатор отменяемой транзакции.
		/// </summary>
		[DataMember(Name = "parentTransactionId")]
		public Guid ParentTransactionId { get; set; }
	}
}
