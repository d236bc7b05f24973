/*
 * Two sections, Order and Overdraft, with the values 0 and 1.
 */
namespace Quarimex.Pos.Domain.BO
{
	public enum Section
	{
		Order,
		Overdraft,
	}
}
