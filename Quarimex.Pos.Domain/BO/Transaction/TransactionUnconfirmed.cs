/*
 * Holds an order's transactions while the order is still open, kept apart from the stored
 * transactions. When the order is confirmed, each subclass builds its matching Transaction through
 * GetConfirmed. The guest passed in at that point replaces the one held here, and the other fields
 * carry over. Unlike Transaction, the order id is required here.
 */
using System;
using braratroNet.Common.Domain.BO.DB;

namespace Quarimex.Pos.Domain.BO.Transaction
{
	/// <summary>
	/// A transaction of an order that is not closed yet. It is kept apart from the transactions
	/// and turned into one by GetConfirmed when the order is confirmed.
	/// </summary>
	public abstract class TransactionUnconfirmed : BaseEntity
	{
		protected TransactionUnconfirmed()
		{
		}

		/// <summary>
		/// orderId is a plain Guid, so every unconfirmed transaction belongs to an order.
		/// </summary>
		protected TransactionUnconfirmed(Guest guest, Guid orderId, Guid? certificateId, DateTimeOffset createdOn)
		{
			Id = Guid.NewGuid();
			Guest = guest;
			OrderId = orderId;
			CertificateId = certificateId;
			CreatedOn = createdOn;
		}

		public virtual Guest Guest { get; protected set; }

		public virtual Guid OrderId { get; protected set; }

		public virtual Guid? CertificateId { get; protected set; }

		public virtual DateTimeOffset CreatedOn { get; protected set; }

		/// <summary>
		/// The transaction to store, bound to the guest the order is confirmed with.
		/// </summary>
		public abstract Transaction GetConfirmed(Guest guest);
	}

	public class PayFromBalanceTransactionUnconfirmed : TransactionUnconfirmed, IPayFromBalanceTransaction
	{
		protected PayFromBalanceTransactionUnconfirmed()
		{
		}

		public PayFromBalanceTransactionUnconfirmed(Guest guest, Guid orderId, Guid? certificateId, Wallet wallet, decimal sum, int? count,
			decimal? balance, Guid? externalTransactionId, DateTimeOffset createdOn)
			: base(guest, orderId, certificateId, createdOn)
		{
			Wallet = wallet;
			Sum = sum;
			Count = count;
			Balance = balance;
			ExternalTransactionId = externalTransactionId;
		}

		public virtual Wallet Wallet { get; protected set; }

		public virtual decimal Sum { get; protected set; }

		public virtual int? Count { get; protected set; }

		public virtual decimal? Balance { get; protected set; }

		public virtual Guid? ExternalTransactionId { get; protected set; }

		public override Transaction GetConfirmed(Guest guest)
		{
			// Every stored field except Guest is copied, CreatedOn included, so the confirmed
			// transaction keeps the time it was first recorded, not the time of confirmation.
			return new PayFromBalanceTransaction(guest, OrderId, CertificateId, Wallet, Sum, Count, Balance, ExternalTransactionId, CreatedOn);
		}
	}

	public class SendSmsTransactionUnconfirmed : TransactionUnconfirmed
	{
		protected SendSmsTransactionUnconfirmed()
		{
		}

		/// <summary>
		/// The certificate is always passed as null, so SMS entries never carry one.
		/// </summary>
		public SendSmsTransactionUnconfirmed(Guest guest, Guid orderId, DateTimeOffset createdOn)
			: base(guest, orderId, null, createdOn)
		{
		}

		public override Transaction GetConfirmed(Guest guest)
		{
			// Only the order id and creation time carry over, together with the confirming guest.
			return new SendSmsTransaction(guest, OrderId, CreatedOn);
		}
	}
}
