using System;
using braratroNet.Common.Domain.BO.DB;

namespace Quarimex.Pos.Domain.BO.Transaction
{
	/// <summary>
	/// A loyalty operation, stored once and exported to main. The concrete class is the kind
	/// (stored as the discriminator); AutoId gives the order of creation.
	/// </summary>
	public abstract class Transaction : BaseEntity
	{
		protected Transaction()
		{
		}

		protected Transaction(Guest guest, Guid? orderId, Guid? certificateId, DateTimeOffset createdOn)
		{
			Id = Guid.NewGuid();
			Guest = guest;
			OrderId = orderId;
			CertificateId = certificateId;
			CreatedOn = createdOn;
		}

		public virtual long AutoId { get; protected set; }

		public virtual Guest Guest { get; protected set; }

		public virtual Guid? OrderId { get; protected set; }

		public virtual Guid? CertificateId { get; protected set; }

		public virtual DateTimeOffset CreatedOn { get; protected set; }
	}

	/// <summary>
	/// A transaction with an amount.
	/// </summary>
	public abstract class MoneyTransaction : Transaction
	{
		protected MoneyTransaction()
		{
		}

		protected MoneyTransaction(Guest guest, Guid? orderId, Guid? certificateId, decimal sum, DateTimeOffset createdOn)
			: base(guest, orderId, certificateId, createdOn)
		{
			Sum = sum;
		}

		public virtual decimal Sum { get; protected set; }
	}

	/// <summary>
	/// A movement on a wallet: Count for item-counted programs, Balance the wallet's balance after
	/// it (null when unknown).
	/// </summary>
	public abstract class WalletTransaction : MoneyTransaction, IProductMoneyWalletTransaction
	{
		protected WalletTransaction()
		{
		}

		protected WalletTransaction(Guest guest, Guid? orderId, Guid? certificateId, Wallet wallet, decimal sum, decimal? balance, DateTimeOffset createdOn)
			: base(guest, orderId, certificateId, sum, createdOn)
		{
			Wallet = wallet;
			Balance = balance;
		}

		public virtual Wallet Wallet { get; protected set; }

		public virtual int? Count { get; set; }

		public virtual decimal? Balance { get; protected set; }
	}
}
