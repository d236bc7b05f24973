using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Guests
{
	/// <summary>
	/// Баланс гостя на кошельке.
	/// </summary>
	[DataContract]
	public class UserWallet
	{
		[DataMember(Name = "id", IsRequired = true)]
		public Guid Id { get; set; }

		/// <summary>
		/// Идентификатор гостя на главном сервере.
		/// </summary>
		[DataMember(Name = "guestId", IsRequired = true)]
		public Guid GuestId { get; set; }

		[DataMember(Name = "walletId", IsRequired = true)]
		public Guid WalletId { get; set; }

		[DataMember(Name = "balance")]
		public decimal Balance { get; set; }

		[DataMember(Name = "isDeleted")]
		public bool IsDeleted { get; set; }
	}
}
