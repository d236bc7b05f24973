using System;
using System.Collections.Generic;

namespace Quarimex.Pos.Domain.BO
{
	/// <summary>
	/// Order as kept in the POS order store (a LiteDB document). Revision grows with each save and
	/// drives the export to main.
	/// </summary>
	public class PosOrder
	{
		public Guid Id { get; set; }

		public long Revision { get; set; }

		public int Number { get; set; }

		public DateTimeOffset OpenTime { get; set; }

		public DateTimeOffset? CloseTime { get; set; }

		public string PointOfSaleGroupName { get; set; }

		public decimal Sum { get; set; }

		public decimal SumAfterDiscount { get; set; }

		public decimal SumAfterAllDiscounts { get; set; }

		public DiscountsMode DiscountsMode { get; set; }

		public List<PosOrderItem> Items { get; set; } = new List<PosOrderItem>();

		public Guid? GuestId { get; set; }

		public string AuthCredential { get; set; }

		public AuthType AuthType { get; set; }

		public Guid? CertificateId { get; set; }
	}

	public class PosOrderItem
	{
	}
}
