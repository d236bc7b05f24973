/*
 * Holds the result of one upload to Main: the entity revisions and transactions sent, which
 * UpdateExportExchangeState records, and whether all data was sent.
 */
using System.Collections.Generic;
using Quarimex.Pos.Domain.BO.Transaction;
using Quarimex.Server.Contracts.Data.Synchronize.Guests;

namespace midaRex.Pos.Synchronization.Services
{
	public class UniformSyncronizationRequestInfo
	{
		public UniformSyncronizationRequestInfo(BatchKnownEntitiesInfo[] sentEntitiesInfo, IList<Transaction> transactions, bool allDataSent)
		{
			SentEntitiesInfo = sentEntitiesInfo;
			Transactions = transactions;
			AllDataSent = allDataSent;
		}

		public BatchKnownEntitiesInfo[] SentEntitiesInfo { get; private set; }
		public IList<Transaction> Transactions { get; private set; }
		public bool AllDataSent { get; private set; }
	}
}
