using System;
using braratroNet.Common.Domain.BO.DB;

namespace Quarimex.Pos.Domain.BO
{
	/// <summary>
	/// A loyalty guest. Id is the POS's own; MainServerId is set once main knows the guest.
	/// </summary>
	public class Guest : BaseEntity, ILogicallyDeletable
	{
		public virtual string Name { get; set; }

		public virtual string LastName { get; set; }

		public virtual string Phone { get; set; }

		public virtual string Email { get; set; }

		public virtual string FindFaceId { get; set; }

		public virtual Guid? MainServerId { get; set; }

		public virtual Guid? ReferrerId { get; set; }

		public virtual bool IsDeleted { get; set; }

		public virtual DateTime? WhenDeleted { get; set; }

		public override string ToString()
		{
			return $"Id:{Id}, Phone:{Phone}";
		}
	}
}
