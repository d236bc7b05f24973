using System;
using braratroNet.Common.Hibernate;
using LoyaltyProgramEngine.Actions.Payment;
using NHibernate;
using Quarimex.Pos.Domain;
using Quarimex.Pos.Domain.BO;

namespace LoyaltyProgramEngine.Actions.Payment
{
	/// <summary>
	/// Whether the POS may still work without main: offline when no exchange succeeded within the
	/// allowed period.
	/// </summary>
	public class OfflineStatus
	{
		public bool IsOffline { get; set; }
		public DateTime? LastExchangeDate { get; set; }
		public bool IsOfflineNotSupported { get; set; }
		public TimeSpan? NoExchangePeriod { get; set; }
		public bool IsProblemProcessingRequest { get; set; }
		public bool IsPosSettingsAbsent { get; set; }
	}
}

namespace LoyaltyProgramEngine.Actions.Order
{
	public interface IOfflineStatusChecker
	{
		OfflineStatus GetOfflineStatus(ISession session);
	}
}

namespace LoyaltyProgramEngine.Infrastructure.Data
{
	/// <summary>
	/// Offline status from the synchronization state: offline when the last successful exchange is
	/// older than main's OfflineThreshold in hours (or there was none), unless main reports its
	/// maintenance window; a problem when the last exchange failed.
	/// </summary>
	public class OfflineStatusChecker : Actions.Order.IOfflineStatusChecker
	{
		private readonly PosServerState posServerState;

		public OfflineStatusChecker(PosServerState posServerState)
		{
			this.posServerState = posServerState;
		}

		public OfflineStatus GetOfflineStatus(ISession session)
		{
			var info = posServerState.SyncExchangeInfo;
			var noExchangePeriod = DateTime.Now - info.LastSuccessExchangeTime;
			return new OfflineStatus
			{
				IsOffline = !posServerState.MaintenanceOnMain && (noExchangePeriod == null || noExchangePeriod > TimeSpan.FromHours(PosSettingsManager.OfflineThreshold)),
				LastExchangeDate = info.LastSuccessExchangeTime,
				NoExchangePeriod = noExchangePeriod,
				IsProblemProcessingRequest = info.LastErrorExchangeTime > (info.LastSuccessExchangeTime ?? DateTime.MinValue),
				IsPosSettingsAbsent = session.TryGetSingleton<PosSettings>() == null
			};
		}
	}
}

namespace LoyaltyProgramEngine.Context
{
	/// <summary>
	/// The session of one call with the organization's settings.
	/// </summary>
	public class CallContext
	{
		private CallContext(ISession session)
		{
			Session = session;
			OrganizationSettings = session.GetSingleton<OrganizationSettings>();
		}

		public ISession Session { get; }

		public OrganizationSettings OrganizationSettings { get; }

		public static CallContext Create(ISession session)
		{
			return new CallContext(session);
		}
	}
}
