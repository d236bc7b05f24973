using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Transaction
{
	/// <summary>
	/// Транзакция закрытия заказа.
	/// </summary>
	[DataContract]
	public class CloseOrderTransaction : Transaction
	{
		/// <summary>
		/// Сумма на момент транзакции.
		/// </summary>
		[DataMember(Name = "sum")]
		public decimal? Sum { get; set; }

		/// <summary>
		/// The sum is always set here even though the property accepts null.
		/// </summary>
		public CloseOrderTransaction(Guid id, Guid orderId, DateTimeOffset createdOn, decimal sum) : base(id, createdOn)
		{
			OrderId = orderId;
			Sum = sum;
		}
	}
}
