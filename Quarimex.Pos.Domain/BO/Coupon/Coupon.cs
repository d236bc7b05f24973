/*
 * Declares coupon and coupon series types that add no members to BaseEntity.
 */
using braratroNet.Common.Domain.BO.DB;

namespace Quarimex.Pos.Domain.BO.Coupon
{
	public class Coupon : BaseEntity
	{
	}

	public class CouponSeries : BaseEntity
	{
	}
}
