/*
 * Refund record tied to an order that carries no sum; ExternalTransactionId stays null unless set
 * after construction.
 */
using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Transaction
{
	/// <summary>
	/// Транзакция зачисления на баланс заказа.
	/// </summary>
	[DataContract]
	public class RefundTransaction : Transaction
	{
		[DataMember(Name = "externalTransactionId")]
		public Guid? ExternalTransactionId { get; set; }

		public RefundTransaction(Guid id, Guid orderId, DateTimeOffset createdOn)
			: base(id, createdOn)
		{
			OrderId = orderId;
		}
	}
}
