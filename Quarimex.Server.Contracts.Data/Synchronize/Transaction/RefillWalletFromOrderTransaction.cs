/*
 * Wallet top-up transaction; unlike the other wallet transactions here, its constructor also sets
 * SendCustomSms, which the base constructor leaves false.
 */
using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Transaction
{
	/// <summary>
	/// Транзакция пополнения счёта на сумму платежа.
	/// </summary>
	[DataContract]
	public class RefillWalletFromOrderTransaction : MoneyWalletTransaction
	{
		public RefillWalletFromOrderTransaction(Guid id, Guid walletId, decimal sum, decimal? balanceBefore, DateTimeOffset createdOn, bool sendCustomSms)
			: base(id, walletId, sum, balanceBefore, createdOn)
		{
			// Assigned after the base constructor, which does not set this flag.
			SendCustomSms = sendCustomSms;
		}
	}
}
