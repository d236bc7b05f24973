using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Transaction
{
	/// <summary>
	/// Транзакция с кошельком с денежным балансом.
	/// </summary>
	[DataContract]
	public abstract class MoneyWalletTransaction : MoneyTransaction
	{
		/// <summary>
		/// Order id is not set here and stays null unless assigned later.
		/// </summary>
		protected MoneyWalletTransaction(Guid id, Guid walletId, decimal sum, decimal? balanceBefore, DateTimeOffset createdOn)
			: base(id, sum, createdOn)
		{
			WalletId = walletId;
			BalanceBefore = balanceBefore;
		}

		/// <summary>
		/// Идентификатор кошелька.
		/// </summary>
		[DataMember(Name = "walletId")]
		public Guid WalletId { get; set; }

		/// <summary>
		/// Баланс кошелька до начала транзакции,
		/// </summary>
		[DataMember(Name = "balanceBefore")]
		public decimal? BalanceBefore { get; set; }

		/// <summary>
		/// Отправлять фиксированное смс?
		/// </summary>
		[DataMember(Name = "sendCustomSms")]
		public bool SendCustomSms { get; set; }
	}
}
