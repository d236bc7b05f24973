using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Transaction
{
	/// <summary>
	/// Транзакция прерывания заказа.
	/// </summary>
	[DataContract]
	public class AbortOrderTransaction : Transaction
	{
		/// <summary>
		/// Сумма на момент транзакции.
		/// </summary>
		[DataMember(Name = "sum")]
		public decimal? Sum { get; set; }

		/// <summary>
		/// The constructor always sets a value even though the property is nullable.
		/// </summary>
		public AbortOrderTransaction(Guid id, Guid orderId, DateTimeOffset createdOn, decimal sum) : base(id, createdOn)
		{
			OrderId = orderId;
			Sum = sum;
		}
	}
}
