using System;

namespace Quarimex.Pos.Domain.BO.Transaction
{
	/// <summary>
	/// An order closed with the guest or certificate bound to it; Sum is the order's sum.
	/// </summary>
	public class CloseOrderTransaction : MoneyTransaction
	{
		protected CloseOrderTransaction()
		{
		}

		public CloseOrderTransaction(Guest guest, Guid orderId, Guid? certificateId, decimal sum, DateTimeOffset createdOn)
			: base(guest, orderId, certificateId, sum, createdOn)
		{
		}
	}

	/// <summary>
	/// The order was deleted or storned after it was closed.
	/// </summary>
	public class AbortOrderTransaction : Transaction
	{
		protected AbortOrderTransaction()
		{
		}

		public AbortOrderTransaction(Guest guest, Guid orderId, Guid? certificateId, DateTimeOffset createdOn)
			: base(guest, orderId, certificateId, createdOn)
		{
		}
	}

	/// <summary>
	/// A refund of (part of) an order, known by the till's external transaction id.
	/// </summary>
	public class RefundTransaction : MoneyTransaction, IWithExternalIdTransaction
	{
		protected RefundTransaction()
		{
		}

		public RefundTransaction(Guest guest, Guid orderId, Guid? certificateId, decimal sum, Guid? externalTransactionId, DateTimeOffset createdOn)
			: base(guest, orderId, certificateId, sum, createdOn)
		{
			ExternalTransactionId = externalTransactionId;
		}

		public virtual Guid? ExternalTransactionId { get; set; }
	}

	/// <summary>
	/// A discount given on an order.
	/// </summary>
	public class DiscountSumTransaction : MoneyTransaction
	{
		protected DiscountSumTransaction()
		{
		}

		public DiscountSumTransaction(Guest guest, Guid orderId, decimal sum, DateTimeOffset createdOn)
			: base(guest, orderId, null, sum, createdOn)
		{
		}
	}

	public class CouponActivationTransaction : Transaction
	{
		protected CouponActivationTransaction()
		{
		}

		public CouponActivationTransaction(Guest guest, Guid? orderId, DateTimeOffset createdOn)
			: base(guest, orderId, null, createdOn)
		{
		}
	}

	public class CouponDeactivationTransaction : Transaction
	{
		protected CouponDeactivationTransaction()
		{
		}

		public CouponDeactivationTransaction(Guest guest, Guid? orderId, DateTimeOffset createdOn)
			: base(guest, orderId, null, createdOn)
		{
		}
	}

	/// <summary>
	/// An SMS sent to the guest for an order.
	/// </summary>
	public class SendSmsTransaction : Transaction
	{
		protected SendSmsTransaction()
		{
		}

		public SendSmsTransaction(Guest guest, Guid orderId, DateTimeOffset createdOn)
			: base(guest, orderId, null, createdOn)
		{
		}
	}

	/// <summary>
	/// A certificate activated, bound to the guest (if any) and the order it was sold in (if any).
	/// </summary>
	public class CertificateActivationTransaction : Transaction
	{
		protected CertificateActivationTransaction()
		{
		}

		public CertificateActivationTransaction(Certificate.Certificate certificate, Guid? orderId, Guest guest, DateTimeOffset createdOn)
			: base(guest, orderId, certificate.Id, createdOn)
		{
		}
	}
}
