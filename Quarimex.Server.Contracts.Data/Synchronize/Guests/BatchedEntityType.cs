/*
 * Kinds of entity synchronized in batches. Members take implicit values from zero in this order,
 * so inserting or reordering changes them.
 */
namespace Quarimex.Server.Contracts.Data.Synchronize.Guests
{
	/// <summary>
	/// Тип сущностей, синхронизируемых пакетами.
	/// </summary>
	public enum BatchedEntityType
	{
		Guests,
		GuestCategories,
		Cards,
		WalletBalanceOperations,
		CouponsActions,
		CouponsSeries,
		Certificates,
		GuestCounters,
		UserWalletCounters,
		GuestOrders,
		GuestStatistics,
		GuestCardMasks,
		GuestLoyaltyCounters,
		GuestReferrers
	}
}
