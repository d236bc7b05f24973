using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Transaction
{
	/// <summary>
	/// Транзакция при скидки на чек.
	/// </summary>
	[DataContract]
	public class DiscountSumTransaction : MoneyTransaction
	{
		/// <summary>
		/// No wallet or order is set; only the sum and time.
		/// </summary>
		public DiscountSumTransaction(Guid id, decimal sum, DateTimeOffset createdOn)
			: base(id, sum, createdOn)
		{
		}
	}
}
