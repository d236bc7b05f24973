/*
 * Serialized coupon record with a number, an activation time, deletion and reuse flags, and the
 * series it belongs to.
 */
using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Coupons
{
	[DataContract]
	public class Coupon
	{
		[DataMember(Name = "id", IsRequired = true)]
		public Guid Id { get; set; }

		[DataMember(Name = "number", IsRequired = true)]
		public string Number { get; set; }

		/// <summary>
		/// Nullable yet required: the member must appear in the payload, but its value may be null.
		/// </summary>
		[DataMember(Name = "whenActivated", IsRequired = true)]
		public DateTimeOffset? WhenActivated { get; set; }

		[DataMember(Name = "isDeleted", IsRequired = true)]
		public bool IsDeleted { get; set; }

		[DataMember(Name = "reusable", IsRequired = true)]
		public bool Reusable { get; set; }

		/// <summary>
		/// Идентификатор серии купонов.
		/// </summary>
		[DataMember(Name = "couponSerieId", IsRequired = false)]
		public Guid CouponSerieId { get; set; }
	}
}
