namespace Quarimex.Pos.Dal.Hibernate.Properties
{
	/// <summary>
	/// SQL texts of the repositories.
	/// </summary>
	internal static class Resources
	{
		/// <summary>
		/// Count of the guest's refills of the wallet that are neither cancelled nor exported yet.
		/// </summary>
		internal static string NotResetNotSentRefillWalletFromOrderTransactionsQuery =>
			"select count(*) from [Transaction] t" +
			" join [TransactionExchangeState] tes on tes.Id = t.Id" +
			" where tes.IsExported = 0 and t.dtype = 'RefillWalletFromOrderTransaction'" +
			" and t.GuestId = :guestId and t.Wallet = :walletId" +
			" and not exists (select 1 from [Transaction] c where c.dtype = 'CancelRefillWalletFromOrderTransaction' and c.ParentTransactionId = t.Id)";
	}
}
