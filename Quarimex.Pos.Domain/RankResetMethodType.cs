/*
 * Two rank reset choices: to the first rank or to the previous one.
 */
namespace Quarimex.Pos.Domain
{
	public enum RankResetMethodType
	{
		ToFirst,
		ToPrevious,
	}
}
