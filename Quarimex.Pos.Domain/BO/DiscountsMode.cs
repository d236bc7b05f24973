namespace Quarimex.Pos.Domain.BO
{
	/// <summary>
	/// Default keeps normal discount handling; FixDiscounts selects the fixed-discount mode.
	/// </summary>
	public enum DiscountsMode
	{
		Default,
		FixDiscounts,

		/// <summary>
		/// Discounts are set from outside (by the till's request).
		/// </summary>
		SetExternalDiscounts
	}
}
