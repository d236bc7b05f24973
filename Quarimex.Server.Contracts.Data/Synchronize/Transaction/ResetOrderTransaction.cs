/*
 * Order reset record; the constructor fills only OrderId and leaves the guest, campaign and text
 * fields of Transaction null.
 */
using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Transaction
{
	/// <summary>
	/// Транзакция обнуления заказа.
	/// </summary>
	[DataContract]
	public class ResetOrderTransaction : Transaction
	{
		public ResetOrderTransaction(Guid id, Guid orderId, DateTimeOffset createdOn) : base(id, createdOn)
		{
			OrderId = orderId; 
		}
	}
}
