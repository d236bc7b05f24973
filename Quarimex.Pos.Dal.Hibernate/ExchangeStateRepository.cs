/*
 * Keeps exchange progress rows through NHibernate sessions. ExchangeStateRepository holds one row
 * per concrete ExchangeState type and creates that row on first request.
 * TransactionExchangeStateRepository holds one row per transaction, keyed by the transaction's id,
 * with an export flag and date. New rows go to the caller's session through the base repository's
 * Add.
 */
using System;
using System.Collections.Generic;
using braratroNet.Common.Hibernate.DAL;
using NHibernate;
using Quarimex.Pos.Domain.BO;
using Quarimex.Pos.Domain.BO.ExchangeState;
using Quarimex.Pos.Domain.BO.Transaction;
using Quarimex.Pos.Domain.Dal;

namespace Quarimex.Pos.Dal.Hibernate
{
	public class ExchangeStateRepository : Repository<ExchangeState>, IExchangeStateRepository
	{
		public T GetOrCreateTwoWayExchangeState<T>(ISession session) where T : TwoWayExchangeState, new()
		{
			return GetOrCreateExchangeState<T>(session);
		}

		public T GetOrCreateExchangeState<T>(ISession session) where T : ExchangeState, new()
		{
			// SingleOrDefault throws when more than one row of T exists, so each state type must
			// have at most one row.
			var state = session.QueryOver<T>().SingleOrDefault();
			if (state == null)
			{
				// The mapping assigns ids instead of generating them, so the Guid is set here. The
				// other values start from the class defaults, for example ImportedRevision at -1.
				state = new T { Id = Guid.NewGuid() };
				Add(session, state);
			}
			return state;
		}
	}

	/// <summary>
	/// A transaction's exchange state shares its id.
	/// </summary>
	public class TransactionExchangeStateRepository : Repository<TransactionExchangeState>, ITransactionExchangeStateRepository
	{
		public TransactionExchangeState TryGetByTransaction(ISession session, Transaction transaction)
		{
			return session.Get<TransactionExchangeState>(transaction.Id);
		}

		public TransactionExchangeState GetOrCreate(ISession session, Transaction transaction)
		{
			var state = TryGetByTransaction(session, transaction);
			if (state == null)
			{
				state = new TransactionExchangeState(transaction);
				Add(session, state);
			}
			return state;
		}

		public void SetStateForTransactions(ISession session, IList<Transaction> transactions, DateTime exportedDate)
		{
			foreach (var transaction in transactions)
			{
				// GetOrCreate adds a state for any transaction that has none. After the loop,
				// every listed transaction is marked exported with the same date. An empty list
				// changes nothing.
				var state = GetOrCreate(session, transaction);
				state.IsExported = true;
				state.ExportedDate = exportedDate;
			}
		}

		public void ResetAll(ISession session)
		{
			// Every stored state is marked not exported, but no row is deleted, so later
			// GetOrCreate calls find the same rows again.
			foreach (var state in GetAll(session))
			{
				state.IsExported = false;
				state.ExportedDate = null;
			}
		}
	}
}
