using System;
using braratroNet.Common.Domain.BO.DB;

namespace Quarimex.Pos.Domain.BO.Deliveries
{
	/// <summary>
	/// An order's delivery: where it comes from, when and how it goes, and the address.
	/// </summary>
	public class Delivery : BaseEntity
	{
		public virtual string SourceKey { get; set; }

		public virtual string MarketingSource { get; set; }

		public virtual DateTime DeliveryDate { get; set; }

		public virtual DeliveryType DeliveryType { get; set; }

		public virtual string Region { get; set; }

		public virtual string City { get; set; }

		public virtual string Street { get; set; }
	}
}
