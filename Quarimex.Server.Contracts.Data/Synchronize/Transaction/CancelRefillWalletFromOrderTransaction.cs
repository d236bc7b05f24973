using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Transaction
{
	/// <summary>
	/// Транзакция отмены транзакции с карту суммы платежа с баланса заказа.
	/// </summary>
	[DataContract]
	public class CancelRefillWalletFromOrderTransaction : CancelMoneyWalletTransaction
	{
		/// <summary>
		/// Adds no fields; the type alone tells it apart from other cancellations.
		/// </summary>
		public CancelRefillWalletFromOrderTransaction(Guid id, Guid parentTransactionId, Guid walletId, decimal sum, decimal? balanceBefore, DateTimeOffset createdOn)
			: base(id, parentTransactionId, walletId, sum, balanceBefore, createdOn)
		{
		}
	}
}
