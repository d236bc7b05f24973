/*
 * Records the activation of a coupon in an order; CouponId is nullable, but the constructor always
 * fills it, so a null can only come from later assignment or deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Transaction
{
	/// <summary>
	/// Транзакция активации купона.
	/// </summary>
	[DataContract]
	public class CouponActivationTransaction : Transaction
	{
		public CouponActivationTransaction(Guid id, Guid orderId, Guid couponId, DateTimeOffset createdOn)
			: base(id, createdOn)
		{
			OrderId = orderId;
			CouponId = couponId;
		}

		[DataMember(Name = "couponId")]
		public Guid? CouponId { get; set; }
	}
}
