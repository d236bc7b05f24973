/*
 * Base for transactions that move money; adds a non-nullable Sum whose sign and size the
 * constructor leaves unchecked.
 */
using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Transaction
{
	/// <summary>
	/// Транзакция со съёмом\зачислением денег.
	/// </summary>
	[DataContract]
	public abstract class MoneyTransaction : Transaction
	{
		protected MoneyTransaction(Guid id, decimal sum, DateTimeOffset createdOn)
			: base(id, createdOn)
		{
			Sum = sum;
		}

		/// <summary>
		/// Сумма.
		/// </summary>
		[DataMember(Name = "sum")]
		public decimal Sum { get; set; }
	}
}
