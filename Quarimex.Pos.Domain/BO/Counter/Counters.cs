/*
 * Counter entity types with no members beyond what BaseEntity provides.
 */
using braratroNet.Common.Domain.BO.DB;

namespace Quarimex.Pos.Domain.BO.Counter
{
	public abstract class AbstractCounter<TValue, TParentEntity> : BaseEntity
	{
	}

	public class LoyaltyCounter : BaseEntity
	{
	}

	public class GuestLoyaltyCounter : BaseEntity
	{
	}
}
