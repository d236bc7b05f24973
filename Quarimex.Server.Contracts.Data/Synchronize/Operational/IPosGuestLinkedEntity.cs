using System;

namespace Quarimex.Server.Contracts.Data.Synchronize.Operational
{
	/// <summary>
	/// Сущность, связанная с гостем POS.
	/// </summary>
	public interface IPosGuestLinkedEntity
	{
		Guid? PosGuestId { get; }
	}
}
