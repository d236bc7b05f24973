/*
 * Maps each POS transaction subtype to its main-server contract by type pattern matching in
 * Convert. ToContract then copies the order and guest ids onto results that are C.Transaction or
 * C.CertificateTransaction. Case order matters: each guarded Wallet == null case must stay above
 * its unguarded case, or the unguarded one would match first. Any subtype without a case throws
 * NotSupportedException.
 */
using System;
using Quarimex.Pos.Domain.BO.Transaction;
using C = Quarimex.Server.Contracts.Data.Synchronize.Transaction;

namespace Quarimex.Pos.Converters
{
	/// <summary>
	/// POS transactions as sent to main. Wallet balances are sent as they were before the
	/// transaction; a payment from a certificate (no wallet) goes as a certificate transaction.
	/// </summary>
	public static class TransactionConverter
	{
		public static C.LightweightTransaction ToContract(this Transaction transaction)
		{
			var result = Convert(transaction);
			if (result is C.Transaction orderTransaction)
			{
				orderTransaction.OrderId = transaction.OrderId;
				// Guest may be null, in which case both guest ids stay null.
				orderTransaction.MainServerGuestId = transaction.Guest?.MainServerId;
				orderTransaction.PosGuestId = transaction.Guest?.Id;
			}
			else if (result is C.CertificateTransaction certificateTransaction)
			{
				certificateTransaction.OrderId = transaction.OrderId;
				certificateTransaction.MainServerGuestId = transaction.Guest?.MainServerId;
				certificateTransaction.PosGuestId = transaction.Guest?.Id;
			}
			return result;
		}

		private static C.LightweightTransaction Convert(Transaction t)
		{
			switch (t)
			{
				case CloseOrderTransaction close:
					// OrderId.Value throws when the transaction has no order, so these order cases
					// require one.
					return new C.CloseOrderTransaction(t.Id, t.OrderId.Value, t.CreatedOn, close.Sum);
				case AbortOrderTransaction _:
					return new C.AbortOrderTransaction(t.Id, t.OrderId.Value, t.CreatedOn, 0);
				case RefundTransaction refund:
					return new C.RefundTransaction(t.Id, t.OrderId.Value, t.CreatedOn) { ExternalTransactionId = refund.ExternalTransactionId };
				case DiscountSumTransaction discount:
					return new C.DiscountSumTransaction(t.Id, discount.Sum, t.CreatedOn);
				case CertificateActivationTransaction _:
					return new C.CertificateActivationTransaction(t.Id, t.CreatedOn, t.CertificateId.Value);
				case PayFromBalanceTransaction pay when pay.Wallet == null:
					// The stored Balance is the balance after paying, so adding Sum restores the
					// earlier one: a balance of 70 after paying 30 sends 100.
					return new C.PayFromCertificateTransaction(t.Id, t.CertificateId.Value, pay.Sum, pay.Balance + pay.Sum, t.CreatedOn);
				case PayFromBalanceTransaction pay:
					return new C.PayFromWalletTransaction(t.Id, pay.Wallet.Id, pay.Sum, pay.Balance + pay.Sum, t.CreatedOn)
						{ ExternalTransactionId = pay.ExternalTransactionId, Count = pay.Count };
				case CancelPayFromBalanceTransaction cancel when cancel.Wallet == null:
					// A cancelled payment raised the balance, so subtracting Sum restores the
					// earlier one: 100 after cancelling 30 sends 70.
					return new C.CancelPayFromCertificateTransaction(t.Id, cancel.ParentTransactionId, t.CertificateId.Value, cancel.Sum, cancel.Balance - cancel.Sum, t.CreatedOn);
				case CancelPayFromBalanceTransaction cancel:
					return new C.CancelPayFromWalletTransaction(t.Id, cancel.ParentTransactionId, cancel.Wallet.Id, cancel.Sum, cancel.Balance - cancel.Sum, t.CreatedOn)
						{ Count = cancel.Count };
				case RefillWalletFromOrderTransaction refill:
					// A refill raised the balance, so 150 after refilling 50 sends 100.
					return new C.RefillWalletFromOrderTransaction(t.Id, refill.Wallet.Id, refill.Sum, refill.Balance - refill.Sum, t.CreatedOn, false);
				case CancelRefillWalletFromOrderTransaction cancel:
					// A cancelled refill lowered the balance, so 100 after cancelling 50 sends
					// 150.
					return new C.CancelRefillWalletFromOrderTransaction(t.Id, cancel.ParentTransactionId, cancel.Wallet.Id, cancel.Sum, cancel.Balance + cancel.Sum, t.CreatedOn);
				default:
					throw new NotSupportedException($"Transaction {t.GetType().Name} {t.Id} has no contract to be sent to main.");
			}
		}
	}
}
