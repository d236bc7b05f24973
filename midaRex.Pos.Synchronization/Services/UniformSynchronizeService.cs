/*
 * Runs the uniform synchronization loop with main. Each round builds a request in one transaction
 * from transactions not yet exported and from the known revisions, sends it, records what was sent
 * in a second transaction, and then imports the response. Errors and successes are reported to the
 * shared POS server state through the base-class hooks.
 */
using System;
using System.Linq;
using Quarimex.Pos.Converters;
using Quarimex.Pos.Domain;
using Quarimex.Pos.Domain.BO.ExchangeState;
using Quarimex.Server.Contracts.Data.Synchronize;
using Quarimex.Server.Contracts.Data.Synchronize.Guests;
using Quarimex.Server.Contracts.Data.Synchronize.Settings;
using midaRex.Pos.Synchronization.Clients;
using midaRex.Pos.Synchronization.Processor;
using braratroNet.Common.Domain.DAL;
using braratroNet.Common.Hibernate.DAL;
using braratroNet.Common.Logging;
using NHibernate;

namespace midaRex.Pos.Synchronization.Services
{
	/// <summary>
	/// Sends what main does not have yet (transactions, a batch at a time) with what the POS already
	/// received, and imports each answer, until main's last batch has come and everything is sent.
	/// </summary>
	public class UniformSynchronizeService : AbstractSynchronizeService
	{
		private static readonly ILog log = BraratroBizLogManager.GetLogger(typeof(UniformSynchronizeService));

		public UniformSynchronizeService(HibernateSessionManager sessionManager, IImportProcessor importProcessor, ISyncClientContainer syncClientContainer,
			PosServerState posServerState, IVendorSpecificFactory vendorSpecificFactory)
			: base(sessionManager, importProcessor, syncClientContainer, posServerState, vendorSpecificFactory)
		{
		}

		protected override ILog Log => log;

		protected override void SynchronizeInternal(bool needRecreateDb = false)
		{
			// Without an API client no request can be sent, so the sync stops before any round.
			var apiClient = SyncClientContainer.GetApiAsyncClient()
				?? throw new InvalidOperationException("Can't synchronize with Main, because POS settings are not specified.");
			UniformSynchronizeResponse response;
			UniformSyncronizationRequestInfo sentInfo;
			// The loop ends only when both sides are done. With a batch size of 100, 50 pending
			// transactions and IsLastBatch true, it stops after one round. With exactly 100
			// pending, it runs another round, because 100 is not below 100.
			do
			{
				UniformSynchronizeRequest request = null;
				// The request comes out through the out parameter inside the transaction, and the
				// lambda returns the record of what is being sent.
				sentInfo = SessionManager.CallTransacted(session => CreateRequest(session, out request));
				response = apiClient.Synchronize(request);
				// The sent state is saved before the import, so an import failure does not cause
				// this batch to be sent again.
				SessionManager.RunTransacted(session => ExchangeStateHelper.UpdateExportExchangeState(session, sentInfo));
				ImportProcessor.ProcessResponse(response);
			} while (!response.IsLastBatch || !sentInfo.AllDataSent);
		}

		private static UniformSyncronizationRequestInfo CreateRequest(ISession session, out UniformSynchronizeRequest request)
		{
			var batchSize = PosSettingsManager.GuestsBatchSize;
			var transactions = Repositories.Transaction.GetNotExported(session, batchSize);
			var knownEntities = Enum.GetValues(typeof(BatchedEntityType)).Cast<BatchedEntityType>().Select(type =>
			{
				var state = ExchangeStateHelper.GetExchangeState(session, type);
				// A type that has no imported entity yet sends Guid.Empty as its last entity id.
				return new BatchKnownEntitiesInfo { EntityType = type, KnownRevision = state.ImportedRevision, EntityId = state.LastImportedEntityId ?? Guid.Empty };
			}).ToArray();
			var settings = new SynchronizeSettingsRequest
			{
				KnownRevision = Repositories.ExchangeState.GetOrCreateExchangeState<SettingsExchangeState>(session).ImportedRevision
			};
			request = new UniformSynchronizeRequest(
				new BatchedSynchronizeRequest { KnownEntitiesInfo = knownEntities, Transactions = transactions.Select(t => t.ToContract()).ToArray() },
				settings);
			// The known-entity list in the sent record is empty. AllDataSent is true when the
			// batch was not full.
			return new UniformSyncronizationRequestInfo(new BatchKnownEntitiesInfo[0], transactions, transactions.Count < batchSize);
		}

		protected override string GetSyncDescription()
		{
			return "Uniform";
		}

		protected override void OnSynchronizationError(Exception exception)
		{
			PosServerState.SyncExchangeInfo.ApplyErrorExchange(DateTime.Now, SyncUtils.GetErrorMessage(exception));
		}

		protected override void OnSynchronizationSuccess()
		{
			PosServerState.SyncExchangeInfo.ApplySuccessExchange(DateTime.Now);
		}

		/// <summary>
		/// What was sent before the failure stays marked as sent; the rest goes with the next
		/// synchronization.
		/// </summary>
		protected override void SaveFailToDB(ISession session, Exception exception)
		{
			// This method only logs and writes nothing to the session for the failed round.
			if (IsProblemProcessingRequest(exception))
				Log.Warn($"Main could not process the synchronization request: {exception.Message}");
		}
	}
}
