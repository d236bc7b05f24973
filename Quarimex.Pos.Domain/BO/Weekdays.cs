/*
 * Flags set of weekdays with one bit each, so Monday | Sunday = 65 and None is 0.
 */
using System;

namespace Quarimex.Pos.Domain.BO
{
	[Flags]
	public enum Weekdays
	{
		None = 0,
		Monday = 1 << 0, // 1
		Tuesday = 1 << 1, // 2
		Wednesday = 1 << 2, // 4
		Thursday = 1 << 3, // 8
		Friday = 1 << 4, // 16
		Saturday = 1 << 5, // 32
		Sunday = 1 << 6, // 64
	}
}
