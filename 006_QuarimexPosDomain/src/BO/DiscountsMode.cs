namespace Quarimex.Pos.Domain.BO
{
	/// <summary>
	/// Default keeps normal discount handling; FixDiscounts selects the fixed-discount mode.
	/// </summary>
	public enum DiscountsMode
	{
		Default,
		FixDiscounts
	}
}
