/*
 * Maps each batched entity type to its stored exchange-state record, creating the record on first
 * use. After an export or import round, it writes back the revision, the last entity id and a
 * timestamp. Both updaters look up records through GetExchangeState and save each one through the
 * ExchangeState repository in the caller's NHibernate session, so they share whatever transaction
 * that session holds. Settings have their own record, which is updated separately with an imported
 * revision only.
 */
using System;
using Quarimex.Pos.Domain;
using Quarimex.Pos.Domain.BO.ExchangeState;
using Quarimex.Server.Contracts.Data.Synchronize.Guests;
using midaRex.Pos.Synchronization.Services;
using braratroNet.Common;
using braratroNet.Common.Domain.DAL;
using NHibernate;

namespace midaRex.Pos.Synchronization.Processor
{
	internal static class ExchangeStateHelper
	{
		/// <summary>
		/// Four types (Guests, Cards, WalletBalanceOperations, GuestOrders) get a two-way state
		/// that also tracks export progress. The other ten get a state created through
		/// GetOrCreateExchangeState. A new enum value needs a case here, or callers reach the throw
		/// below.
		/// </summary>
		public static ExchangeState GetExchangeState(ISession session, BatchedEntityType entityType)
		{
			switch (entityType)
			{
				case BatchedEntityType.Guests:
					return Repositories.ExchangeState.GetOrCreateTwoWayExchangeState<GuestsExchangeState>(session);
                case BatchedEntityType.GuestCategories:
					return Repositories.ExchangeState.GetOrCreateExchangeState<GuestCategoriesExchangeState>(session);
				case BatchedEntityType.Cards:
					return Repositories.ExchangeState.GetOrCreateTwoWayExchangeState<CardsExchangeState>(session);
				case BatchedEntityType.WalletBalanceOperations:
                    return Repositories.ExchangeState.GetOrCreateTwoWayExchangeState<WalletBalancesExchangeState>(session);
				case BatchedEntityType.CouponsActions:
                    return Repositories.ExchangeState.GetOrCreateExchangeState<CouponsExchangeState>(session);
				case BatchedEntityType.CouponsSeries:
                    return Repositories.ExchangeState.GetOrCreateExchangeState<CouponSeriesExchangeState>(session);
				case BatchedEntityType.Certificates:
                    return Repositories.ExchangeState.GetOrCreateExchangeState<CertificatesExchangeState>(session);
				case BatchedEntityType.GuestCounters:
                    return Repositories.ExchangeState.GetOrCreateExchangeState<GuestCountersExchangeState>(session);
				case BatchedEntityType.UserWalletCounters:
                    return Repositories.ExchangeState.GetOrCreateExchangeState<UserWalletCountersExchangeState>(session);
				case BatchedEntityType.GuestOrders:
                    return Repositories.ExchangeState.GetOrCreateTwoWayExchangeState<OrdersExchangeState>(session);
				case BatchedEntityType.GuestStatistics:
                    return Repositories.ExchangeState.GetOrCreateExchangeState<GuestStatisticsExchangeState>(session);
				case BatchedEntityType.GuestCardMasks:
                    return Repositories.ExchangeState.GetOrCreateExchangeState<CardMasksExchangeState>(session);
				case BatchedEntityType.GuestLoyaltyCounters:
				    return Repositories.ExchangeState.GetOrCreateExchangeState<GuestLoyaltyCounterExchangeState>(session);
                case BatchedEntityType.GuestReferrers:
                return Repositories.ExchangeState.GetOrCreateExchangeState<GuestReferrersExchangeState>(session);
            }
			// Reached for any value that has no case above, including integers cast to the enum
			// that are outside its declared members.
			throw new ArgumentOutOfRangeException(nameof(entityType), entityType, null);
		}

		/// <summary>
		/// Records what was just sent to Main. The transactions are stamped through the transaction
		/// state repository first, and then each sent entity type gets its exported revision and
		/// last exported entity id.
		/// </summary>
		public static void UpdateExportExchangeState(ISession session, UniformSyncronizationRequestInfo sentEntitiesInfo)
		{
			if (sentEntitiesInfo == null)
			{
				throw new ArgumentNullException(nameof(sentEntitiesInfo));
			}
			// One timestamp is shared by every entity state updated in this loop, so they all
			// report the same exchange date.
			var exchangeDate = SystemTime.Now;
			Repositories.TransactionExchangeState.SetStateForTransactions(session, sentEntitiesInfo.Transactions, SystemTime.Now);

			foreach (var entity in sentEntitiesInfo.SentEntitiesInfo)
			{
				// The cast requires each sent entity type to resolve to a TwoWayExchangeState,
				// because only that type carries the export fields. Otherwise the cast throws
				// InvalidCastException.
				var exchangeState = (TwoWayExchangeState)GetExchangeState(session, entity.EntityType);
				exchangeState.ExportedRevision = entity.KnownRevision;
				exchangeState.LastExportedEntityId = entity.EntityId;
				exchangeState.LastExchangeDate = exchangeDate;
				Repositories.ExchangeState.Update(session, exchangeState);
			}
		}

		public static void UpdateImportExchangeState(ISession session, BatchKnownEntitiesInfo[] importedEntitiesInfo)
		{
			if (importedEntitiesInfo == null)
			{
				throw new ArgumentNullException(nameof(importedEntitiesInfo));
			}
			var exchangeDate = SystemTime.Now;

			// Entries are applied in array order, so if an entity type appears twice, the later
			// entry's revision and id are written last. An empty array changes nothing.
			foreach (var entity in importedEntitiesInfo)
			{
				var exchangeState = GetExchangeState(session, entity.EntityType);
				exchangeState.ImportedRevision = entity.KnownRevision;
                exchangeState.LastImportedEntityId = entity.EntityId;
                exchangeState.LastExchangeDate = exchangeDate;
				Repositories.ExchangeState.Update(session, exchangeState);
			}
		}

		/// <summary>
		/// Settings have their own record outside the BatchedEntityType mapping and store only an
		/// imported revision and a date.
		/// </summary>
		public static void UpdateImportSettingsExchangeState(ISession session, long maxRevision)
		{
			var settingsExchangeState = Repositories.ExchangeState.GetOrCreateExchangeState<SettingsExchangeState>(session);
			settingsExchangeState.LastExchangeDate = SystemTime.Now;
			settingsExchangeState.ImportedRevision = maxRevision;
			Repositories.ExchangeState.Update(session, settingsExchangeState);
		}
	}
}
