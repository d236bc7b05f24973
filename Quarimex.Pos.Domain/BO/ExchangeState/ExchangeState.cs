using System;
using braratroNet.Common.Domain.BO.DB;

namespace Quarimex.Pos.Domain.BO.ExchangeState
{
	/// <summary>
	/// How far one kind of data has been imported from main: the last revision and entity id
	/// received. -1 means nothing yet, so the next exchange starts from the beginning.
	/// </summary>
	public abstract class ExchangeState : BaseEntity
	{
		public virtual long ImportedRevision { get; set; } = -1;

		public virtual Guid? LastImportedEntityId { get; set; }

		public virtual DateTime? LastExchangeDate { get; set; }
	}

	/// <summary>
	/// Also tracks what has been exported to main.
	/// </summary>
	public abstract class TwoWayExchangeState : ExchangeState
	{
		public virtual long ExportedRevision { get; set; } = -1;

		public virtual Guid? LastExportedEntityId { get; set; }
	}

	public class GuestsExchangeState : TwoWayExchangeState { }

	public class CardsExchangeState : TwoWayExchangeState { }

	public class WalletBalancesExchangeState : TwoWayExchangeState { }

	public class OrdersExchangeState : TwoWayExchangeState { }

	public class GuestCategoriesExchangeState : ExchangeState { }

	public class CouponsExchangeState : ExchangeState { }

	public class CouponSeriesExchangeState : ExchangeState { }

	public class CertificatesExchangeState : ExchangeState { }

	public class GuestCountersExchangeState : ExchangeState { }

	public class UserWalletCountersExchangeState : ExchangeState { }

	public class GuestStatisticsExchangeState : ExchangeState { }

	public class CardMasksExchangeState : ExchangeState { }

	public class GuestLoyaltyCounterExchangeState : ExchangeState { }

	public class GuestReferrersExchangeState : ExchangeState { }

	public class SettingsExchangeState : ExchangeState { }
}
