/*
 * Links a guest to one wallet with the balance held there. GuestId and WalletId read the Guest and
 * Wallet references, so both must be set before they are read.
 */
using System;
using braratroNet.Common.Domain.BO.DB;

namespace Quarimex.Pos.Domain.BO
{
	/// <summary>
	/// A guest's balance on one wallet.
	/// </summary>
	public class UserWallet : BaseEntity, ILogicallyDeletable
	{
		public virtual Guest Guest { get; set; }

		public virtual Wallet Wallet { get; set; }

		public virtual decimal Balance { get; set; }

		public virtual Guid GuestId => Guest.Id;

		public virtual Guid WalletId => Wallet.Id;

		public virtual bool IsDeleted { get; set; }

		public virtual DateTime? WhenDeleted { get; set; }
	}

	public class UserWalletBalanceInfo
	{
	}
}
