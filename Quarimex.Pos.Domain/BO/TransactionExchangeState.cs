using System;
using braratroNet.Common.Domain.BO.DB;

namespace Quarimex.Pos.Domain.BO
{
	/// <summary>
	/// Whether a transaction has been exported to main, and when; shares the transaction's id.
	/// </summary>
	public class TransactionExchangeState : BaseEntity
	{
		protected TransactionExchangeState()
		{
		}

		public TransactionExchangeState(Transaction.Transaction transaction)
		{
			Id = transaction.Id;
			Transaction = transaction;
		}

		public virtual Transaction.Transaction Transaction { get; protected set; }

		public virtual bool IsExported { get; set; }

		public virtual DateTime? ExportedDate { get; set; }
	}
}
