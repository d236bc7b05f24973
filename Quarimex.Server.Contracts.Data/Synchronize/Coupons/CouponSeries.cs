/*
 * Serialized coupon series with an id, a name, a creation time and an embedded coupon array.
 */
using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Coupons
{
	[DataContract]
	public class CouponSeries
	{
		[DataMember(Name = "id", IsRequired = true)]
		public Guid Id { get; set; }

		[DataMember(Name = "name", IsRequired = true)]
		public string Name { get; set; }

		[DataMember(Name = "whenCreated", IsRequired = true)]
		public DateTime WhenCreated { get; set; }

		/// <summary>
		/// Still serialized and required despite being obsolete, so removing it changes the wire
		/// contract.
		/// </summary>
		[Obsolete("New POSes receive coupons separately.")]
		[DataMember(Name = "coupons", IsRequired = true)]
		public Coupon[] Coupons { get; set; }
	}
}
