/*
 * Records a change of a counter value for a guest within an order; it derives from
 * LightweightTransaction, so it lacks the description, source and campaign fields of Transaction.
 */
using System;
using System.Runtime.Serialization;
using Quarimex.Server.Contracts.Data.Synchronize.Operational;

namespace Quarimex.Server.Contracts.Data.Synchronize.Transaction
{
	/// <summary>
	/// Транзация, меняющая значение счётчика.
	/// </summary>
	[DataContract]
	public class ChangeCounterValueTransaction : LightweightTransaction, IPosGuestLinkedEntity
	{
		public ChangeCounterValueTransaction(Guid id, Guid orderId, DateTimeOffset createdOn,
		                                     Guid posGuestId, Guid? mainServerGuestId, Guid counterMetricId, decimal diff)
			: base(id, createdOn)
		{
			OrderId = orderId;
			PosGuestId = posGuestId;
			MainServerGuestId = mainServerGuestId;
			CounterMetricId = counterMetricId;
			Diff = diff;
		}

		[DataMember(Name = "orderId")]
		public Guid OrderId { get; set; }

		[DataMember(Name = "guestId")]
		public Guid? MainServerGuestId { get; set; }
		
		[DataMember(Name = "posGuestId")]
		public Guid PosGuestId { get; set; }

		/// <summary>
		/// Explicit interface member widens PosGuestId to Guid?; read through the interface it is
		/// never null, unlike in Transaction, where it can be.
		/// </summary>
		Guid? IPosGuestLinkedEntity.PosGuestId
		{
			get { return PosGuestId; }
		}

		[DataMember(Name = "counterMetricId")]
		public Guid CounterMetricId { get; set; }

		/// <summary>
		/// Stored as given; the constructor checks neither its sign nor its size.
		/// </summary>
		[DataMember(Name = "diff")]
		public decimal Diff { get; set; }
	}
}
