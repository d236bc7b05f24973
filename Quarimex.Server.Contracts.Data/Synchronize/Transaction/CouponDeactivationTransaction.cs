/*
 * Counterpart of coupon activation with the same fields and constructor, told apart only by its
 * type, which the serializer records through the KnownType list on the base.
 */
using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Transaction
{
	/// <summary>
	/// Транзакция деактивации купона.
	/// </summary>
	[DataContract]
	public class CouponDeactivationTransaction : Transaction
	{
		public CouponDeactivationTransaction(Guid id, Guid orderId, Guid couponId, DateTimeOffset createdOn)
			: base(id, createdOn)
		{
			OrderId = orderId;
			CouponId = couponId;
		}

		[DataMember(Name = "couponId")]
		public Guid? CouponId { get; set; }
	}
}
