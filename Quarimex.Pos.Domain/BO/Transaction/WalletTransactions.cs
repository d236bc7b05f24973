/*
 * Defines the wallet movements of an order: a payment from a guest's or a certificate's wallet, an
 * accrual to a guest's wallet, and for each a cancel kind that points back to the transaction it
 * reverses. Each builds on WalletTransaction, so each carries the wallet, the amount and the
 * balance after the move. The cancel kinds add ParentTransaction and expose its id.
 */
using System;

namespace Quarimex.Pos.Domain.BO.Transaction
{
	/// <summary>
	/// Payment of an order from a guest's or a certificate's wallet.
	/// </summary>
	public class PayFromBalanceTransaction : WalletTransaction, IPayFromBalanceTransaction, IWithExternalIdTransaction
	{
		protected PayFromBalanceTransaction()
		{
		}

		public PayFromBalanceTransaction(Guest guest, Guid? orderId, Guid? certificateId, Wallet wallet, decimal sum, int? count,
			decimal? balance, Guid? externalTransactionId, DateTimeOffset createdOn)
			: base(guest, orderId, certificateId, wallet, sum, balance, createdOn)
		{
			// Count is set here rather than in the base constructor, because of these kinds only
			// the payment takes a count.
			Count = count;
			// Links the payment to the till's own transaction id, as RefundTransaction does
			// through the same interface.
			ExternalTransactionId = externalTransactionId;
		}

		public virtual Guid? ExternalTransactionId { get; set; }
	}

	/// <summary>
	/// Reverses a payment from a wallet with the negated amount.
	/// </summary>
	public class CancelPayFromBalanceTransaction : WalletTransaction, ICancelTransaction<PayFromBalanceTransaction>, ICancelTransaction
	{
		protected CancelPayFromBalanceTransaction()
		{
		}

		/// <summary>
		/// The cancel takes its guest, order, wallet, amount and balance from the caller instead of
		/// copying them from the parent. orderId is a non-nullable Guid here, so a cancel always
		/// names an order, while a payment's order may be null.
		/// </summary>
		public CancelPayFromBalanceTransaction(PayFromBalanceTransaction parentTransaction, Guest guest, Guid orderId, Guid? certificateId,
			Wallet wallet, decimal sum, decimal? balance, DateTimeOffset createdOn)
			: base(guest, orderId, certificateId, wallet, sum, balance, createdOn)
		{
			ParentTransaction = parentTransaction;
		}

		public virtual PayFromBalanceTransaction ParentTransaction { get; protected set; }

		/// <summary>
		/// Reads through ParentTransaction, so the parent must be set and loaded. A null parent
		/// throws NullReferenceException.
		/// </summary>
		public virtual Guid ParentTransactionId => ParentTransaction.Id;
	}

	/// <summary>
	/// Accrual to a guest's wallet for an order.
	/// </summary>
	public class RefillWalletFromOrderTransaction : WalletTransaction
	{
		protected RefillWalletFromOrderTransaction()
		{
		}

		/// <summary>
		/// The certificate id is passed as null, so an accrual is bound only to a guest and an
		/// order.
		/// </summary>
		public RefillWalletFromOrderTransaction(Guest guest, Guid orderId, Wallet wallet, decimal sum, decimal? balance, DateTimeOffset createdOn)
			: base(guest, orderId, null, wallet, sum, balance, createdOn)
		{
		}
	}

	/// <summary>
	/// Reverses an accrual with the negated amount.
	/// </summary>
	public class CancelRefillWalletFromOrderTransaction : WalletTransaction, ICancelTransaction<RefillWalletFromOrderTransaction>, ICancelTransaction
	{
		protected CancelRefillWalletFromOrderTransaction()
		{
		}

		/// <summary>
		/// As with the payment cancel, all values come from the caller. The certificate id is null,
		/// as it is on the accrual being reversed.
		/// </summary>
		public CancelRefillWalletFromOrderTransaction(RefillWalletFromOrderTransaction parentTransaction, Guest guest, Guid orderId,
			Wallet wallet, decimal sum, decimal? balance, DateTimeOffset createdOn)
			: base(guest, orderId, null, wallet, sum, balance, createdOn)
		{
			ParentTransaction = parentTransaction;
		}

		public virtual RefillWalletFromOrderTransaction ParentTransaction { get; protected set; }

		public virtual Guid ParentTransactionId => ParentTransaction.Id;
	}
}
