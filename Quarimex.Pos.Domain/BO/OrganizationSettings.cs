using braratroNet.Common.Domain.BO.DB;

namespace Quarimex.Pos.Domain.BO
{
	/// <summary>
	/// The organization's settings from main (single row).
	/// </summary>
	public class OrganizationSettings : BaseEntity
	{
		public virtual string Name { get; set; }

		public virtual string CultureName { get; set; }

		public virtual string CurrencyIsoName { get; set; }

		public virtual GuestsCheckinMode GuestsCheckinMode { get; set; }
	}
}
