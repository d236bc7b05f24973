/*
 * Reads, writes and cancels loyalty transactions through NHibernate sessions passed in by the
 * caller; no method opens or commits a transaction itself. Adding a Transaction also creates its
 * exchange-state row, and removing one deletes that row first, so the unexported queries can join
 * TransactionExchangeState on IsExported. Unconfirmed transactions live in their own table until
 * ConfirmTransactions turns them into real ones. Cancellation never deletes confirmed rows:
 * ResetTransaction adds a cancel transaction pointing at its parent with a negated Sum. Most
 * queries therefore exclude parents that have a cancel, and the wallet sums let the negative rows
 * net out.
 */
#region Using Directives

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using Quarimex.Pos.Dal.Hibernate.Properties;
using Quarimex.Pos.Domain;
using Quarimex.Pos.Domain.BO;
using Quarimex.Pos.Domain.BO.Certificate;
using Quarimex.Pos.Domain.BO.ExchangeState;
using Quarimex.Pos.Domain.BO.Transaction;
using Quarimex.Pos.Domain.Dal;
using braratroNet.Common;
using braratroNet.Common.Domain.BO.DB;
using braratroNet.Common.Hibernate;
using braratroNet.Common.Hibernate.DAL;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Criterion.Lambda;
using NHibernate.Impl;
using NHibernate.SqlCommand;
using NHibernate.Transform;
using NHibernate.Type;
using Brarovo.Framework.Common;

#endregion

namespace Quarimex.Pos.Dal.Hibernate
{
	/// <inheritdoc />
	public class TransactionRepository : Repository<Transaction>, ITransactionRepository
	{
        #region Properties

        /// <summary>
        /// Shared projection of Transaction.OrderId, reused by every order filter built with
        /// Restrictions.Eq.
        /// </summary>
        private static readonly IProjection OrderIdProperty = Projections.Property<Transaction>(t => t.OrderId);
        /// <summary>
        /// Disjunction matching the four wallet subclasses, built once by the static constructor.
        /// </summary>
        private static readonly AbstractCriterion WalletTransactionsCriteria;

        /// <summary>
        /// Raw SQL template: {0} is the column to sum (Sum or Count) and {1} is the quoted
        /// discriminator list. A null guestId or certificateId turns that condition off, so callers
        /// can filter by either one.
        /// </summary>
        private static readonly string notSentWalletTransactionsSumSqlFormat =
            "\r\nselect sum(t.{0}) from [Transaction] t" +
            "\r\njoin [TransactionExchangeState] tes on tes.Id = t.Id" +
            "\r\nwhere tes.IsExported = 0" +
            "\r\nand (:guestId IS NULL OR t.GuestId = :guestId)" +
            "\r\nand (:certificateId IS NULL OR t.CertificateId = :certificateId)" +
            "\r\nand t.Wallet = :walletId" +
            "\r\nand dtype in ({1})";

        /// <summary>
        /// Per-instance cache of the filled-in template, one entry per program type, because
        /// discriminator values come from the session mapping.
        /// </summary>
        private readonly ConcurrentDictionary<ProgramType, string> notSentBalanceTransactionsSumSql = new ConcurrentDictionary<ProgramType, string>();
		#endregion

		static TransactionRepository()
		{
			// Null alias variable used only inside the expressions; QueryOver reads its name,
			// never its value.
			Transaction transaction = null;
			WalletTransactionsCriteria =
				Restrictions.Disjunction()
					.Add(() => transaction.GetType() == typeof(PayFromBalanceTransaction))
					.Add(() => transaction.GetType() == typeof(CancelPayFromBalanceTransaction))
					.Add(() => transaction.GetType() == typeof(RefillWalletFromOrderTransaction))
					.Add(() => transaction.GetType() == typeof(CancelRefillWalletFromOrderTransaction));
		}

		#region Overrides of AbstractBaseDbManager<T,Guid>

		/// <summary>
		/// Deletes the exchange-state row before the transaction, so no exchange state is left
		/// pointing at a removed transaction.
		/// </summary>
		public override void Remove(ISession session, Transaction entity)
		{
			var transactionExchangeState = Repositories.TransactionExchangeState.TryGetByTransaction(session, entity);
			if (transactionExchangeState != null)
			{
				Repositories.TransactionExchangeState.Remove(session, transactionExchangeState);
			}
			base.Remove(session, entity);
		}

		/// <summary>
		/// Unconfirmed rows are deleted directly, with no exchange-state lookup.
		/// </summary>
		public void Remove(ISession session, TransactionUnconfirmed entity)
		{
			session.Delete(entity);
		}

		/// <summary>
		/// Every stored transaction gets its exchange state, which the export reads.
		/// </summary>
		public override void Add(ISession session, Transaction entity)
		{
			// The base insert runs first, so the entity is already in the session when its
			// exchange state is created.
			base.Add(session, entity);
			Repositories.TransactionExchangeState.GetOrCreate(session, entity);
		}

		#endregion

		#region Implementation of ITransactionRepository

		/// <inheritdoc />
		public IList<Transaction> GetAllByOrderId(ISession session, Guid orderId)
		{
			if (session == null)
			{
				throw new ArgumentNullException("session");
			}

			// Matches every transaction subclass stored with this order id.
			return session.QueryOver<Transaction>()
				.Where(Restrictions.Eq(OrderIdProperty, orderId))
				.List();
		}

		/// <inheritdoc />
		public int GetNotResetNotSentRefillWalletFromOrderTransactionsCount(ISession session, UserWallet userWallet)
		{
			if (session == null)
			{
				throw new ArgumentNullException("session");
			}

			if (userWallet == null)
			{
				throw new ArgumentNullException("userWallet");
			}
			// The SQL text comes from resources; it must declare the guestId and walletId
			// parameters set below.
			string sql = Resources.NotResetNotSentRefillWalletFromOrderTransactionsQuery;

			// UniqueResult returns a provider-specific numeric, hence the Convert rather than a
			// cast.
			return Convert.ToInt32(session.CreateSQLQuery(sql)
				.SetGuid("guestId", userWallet.GuestId)
				.SetGuid("walletId", userWallet.WalletId)
				.UniqueResult());
		}

		/// <inheritdoc />
		public decimal GetNotResetNotSentCloseOrderTransactionsSum(ISession session, Guest guest, DateTimeOffset? createdFrom)
		{
			// Summed in memory after the list query has loaded the matching transactions.
			return GetNotResetNotSentCloseOrderTransactions(session, guest, createdFrom).Sum(t => t.Sum);
		}

		/// <inheritdoc />
		public int GetNotResetNotSentCloseOrderTransactionsCount(ISession session, Guest guest, DateTimeOffset? createdFrom)
		{
			return GetNotResetNotSentCloseOrderTransactions(session, guest, createdFrom).Count();
		}

		/// <summary>
		/// Returns close-order transactions of the guest that are not yet exported, created on or
		/// after createdFrom, and whose order has no abort transaction.
		/// </summary>
		private static IEnumerable<CloseOrderTransaction> GetNotResetNotSentCloseOrderTransactions(ISession session, Guest guest, DateTimeOffset? createdFrom)
		{
			if (session == null)
			{
				throw new ArgumentNullException("session");
			}

			if (guest == null)
			{
				throw new ArgumentNullException("guest");
			}

			Transaction transaction = null;
			// A null start date becomes DateTimeOffset.MinValue, so the date condition matches
			// every row.
			DateTimeOffset? created = createdFrom.HasValue ? createdFrom : DateTimeOffset.MinValue;

			// Starts from exchange states so IsExported can be filtered; the transactions are
			// taken from the loaded states afterwards.
			return session.QueryOver<TransactionExchangeState>()
				.JoinAlias(tes => tes.Transaction, () => transaction)
				.WhereNot(tes => tes.IsExported)
				.And(() => transaction.GetType() == typeof(CloseOrderTransaction))
				.And(() => transaction.Guest == guest)
				.And(() => transaction.CreatedOn >= created)
				.WithSubquery.WhereNotExists(
				QueryOver.Of<AbortOrderTransaction>()
					.Where(abortTransaction => abortTransaction.OrderId == transaction.OrderId)
					.Select(x => x.Id))
				.List()
				.Select(tes => tes.Transaction)
				.Cast<CloseOrderTransaction>();
		}

		/// <inheritdoc />
		public bool IsOrderClosed(ISession session, Guid orderId)
		{
			// True when the order has a close transaction and no abort transaction; Take(1) with
			// RowCount only checks for existence.
			return session.QueryOver<CloseOrderTransaction>()
				.Where(Restrictions.Eq(OrderIdProperty, orderId))
				.WithSubquery.WhereNotExists(
					QueryOver.Of<AbortOrderTransaction>()
						.Where(Restrictions.Eq(OrderIdProperty, orderId))
						.Select(x => x.Id))
				.Take(1)
				.RowCount() != 0;
		}

		/// <inheritdoc />
		public decimal GetNotCanceledMoneyTransactionsSum<T, TC>(ISession session, PosOrder order)
			where T : MoneyTransaction
			where TC : MoneyTransaction, ICancelTransaction<MoneyTransaction>
		{
			// Sums Sum over the T rows of the order that no TC row names as its parent.
			var query = GetNotCanceledMoneyTransactionsQuery<T, TC>(session, order);
			return query
				.Select(Projections.Sum<T>(acct => acct.Sum))
				.SingleOrDefault<decimal>();
		}

		private IQueryOver<T, T> GetNotCanceledMoneyTransactionsQuery<T, TC>(ISession session, PosOrder order)
			where T : MoneyTransaction
			where TC : MoneyTransaction, ICancelTransaction<MoneyTransaction>
		{
			if (session == null)
			{
				throw new ArgumentNullException("session");
			}

			if (order == null)
			{
				throw new ArgumentNullException("order");
			}

			// Ids of the transactions that cancel rows of this order point to.
			var cancelTransactionsSubquery = QueryOver.Of<TC>()
				.Where(Restrictions.Eq(OrderIdProperty, order.Id))
				.Select(r => r.ParentTransaction.Id);

			// Order rows whose id is not among the cancelled parents, so a payment cancelled by TC
			// drops out of the total.
			return session.QueryOver<T>()
				.Where(Restrictions.Eq(OrderIdProperty, order.Id))
				.WithSubquery
				.WhereProperty(r => r.Id)
				.NotIn(cancelTransactionsSubquery);
		}

		/// <inheritdoc />
		public bool CheckIfRefundTransactionExists(ISession session, Guid orderId, Guid externalTransactionId)
		{
			if (session == null)
			{
				throw new ArgumentNullException("session");
			}

			// Existence check on the pair of order id and external transaction id, done with a row
			// count.
			var count = QueryOver.Of<RefundTransaction>()
				.Where(Restrictions.Eq(OrderIdProperty, orderId))
				.Where(transaction => transaction.ExternalTransactionId == externalTransactionId)
				.GetExecutableQueryOver(session)
				.RowCount();
			return count > 0;
		}

		/// <inheritdoc />
		public IList<RefundTransaction> GetRefundTransactions(ISession session, Guid orderId)
		{
			if (session == null)
			{
				throw new ArgumentNullException("session");
			}

			return QueryOver.Of<RefundTransaction>()
				.Where(Restrictions.Eq(OrderIdProperty, orderId))
				.GetExecutableQueryOver(session)
				.List();
		}

		/// <inheritdoc />
		public IList<IPayFromBalanceTransaction> GetNotResetPayFromBalanceTransactions(ISession session, Guest guest, Guid? certificateId, Guid orderId)
		{
			if (session == null)
			{
				throw new ArgumentNullException("session");
			}

			// At least one of guest and certificate is needed; with both present a row matching
			// either one qualifies.
			if (guest == null && !certificateId.HasValue)
			{
				throw new ArgumentException("Both guest and certificate can't be null at the same time.");
			}

			// каких-то транзакций только для конкретного гостя будет недостаточно, т.к. это условие не идентифицирует отмену,
			// производимую из столика стола - здесь гость = null
			var transactionsSubQuery = QueryOver.Of<CancelPayFromBalanceTransaction>()
				.Where(transaction => transaction.Guest == guest || transaction.CertificateId == certificateId)
				.Select(r => r.ParentTransaction.Id);

			// Confirmed payments of the order, minus those already cancelled by a matching
			// CancelPayFromBalanceTransaction.
			var payFromBalanceTransactions = QueryOver.Of<PayFromBalanceTransaction>()
				.Where(transaction => transaction.Guest == guest || transaction.CertificateId == certificateId)
				.Where(Restrictions.Eq(OrderIdProperty, orderId))
				.WithSubquery.WhereProperty(r => r.Id).NotIn(transactionsSubQuery);

			// Unconfirmed payments have no cancel rows (ResetTransaction deletes them instead), so
			// they are taken as they are.
			var unconfirmedTransactions = session.QueryOver<PayFromBalanceTransactionUnconfirmed>()
				.Where(t => t.Guest == guest || t.CertificateId == certificateId)
				.Where(t => t.OrderId == orderId)
				.List();
			// Confirmed payments come first in the returned list, then the unconfirmed ones.
			return payFromBalanceTransactions.GetExecutableQueryOver(session).List<PayFromBalanceTransaction>()
				.Cast<IPayFromBalanceTransaction>().Concat(unconfirmedTransactions).ToList();
		}

		/// <inheritdoc />
		public virtual IList<IPayFromBalanceTransaction> GetNotResetNotSentPayFromWalletTransactions(ISession session, Guest guest, Guid walletId)
		{
			if (session == null)
			{
				throw new ArgumentNullException("session");
			}

			if (guest == null)
			{
				throw new ArgumentNullException("guest");
			}

			Transaction transaction = null;

			// Unexported payments of this guest from this wallet with no cancel transaction;
			// Select(x => 1) is enough for NOT EXISTS.
			var sentTransactionsForGuest = session.QueryOver<TransactionExchangeState>()
				.JoinAlias(tes => tes.Transaction, () => transaction)
				.WhereNot(tes => tes.IsExported)
				.And(() => transaction.GetType() == typeof(PayFromBalanceTransaction))
				.And(() => transaction.Guest == guest)
				.And(() => ((PayFromBalanceTransaction)transaction).Wallet.Id == walletId)
				.WithSubquery.WhereNotExists(
				QueryOver.Of<CancelPayFromBalanceTransaction>()
					.Where(cancelTransaction => cancelTransaction.ParentTransaction.Id == transaction.Id)
					.Select(x => 1))
				.List()
				.Select(tes => tes.Transaction)
				.Cast<IPayFromBalanceTransaction>();

			// Unconfirmed payments for the same guest and wallet, whatever their order.
			var unsentUnconfirmedTransactionsForGuest = session.QueryOver<PayFromBalanceTransactionUnconfirmed>()
				.Where(t => t.Guest == guest)
				.Where(t => t.Wallet.Id == walletId)
				.List();
			return sentTransactionsForGuest.Concat(unsentUnconfirmedTransactionsForGuest).ToList();
		}

		/// <summary>
		/// Builds the wallet-sum SQL for a program type, or returns the cached text.
		/// </summary>
		private string GetNotSentWalletTransactionsSumSql(ISession session, ProgramType programType)
		{
			string res;
			// Double-checked lookup: the first read is unlocked (the dictionary is concurrent), the
			// second under the lock keeps two threads from both building the same key.
			if (this.notSentBalanceTransactionsSumSql.TryGetValue(programType, out res))
				return res;
			lock (this.notSentBalanceTransactionsSumSql)
			{
				if (this.notSentBalanceTransactionsSumSql.TryGetValue(programType, out res))
					return res;
				string sumOrCount;
				// Bonus, Money and Certificate wallets add up amounts; Product wallets add up item
				// counts. Discount is refused and any other value is out of range.
				switch (programType)
				{
					case ProgramType.Bonus:
					case ProgramType.Money:
					case ProgramType.Certificate:
						sumOrCount = "Sum";
						break;
					case ProgramType.Product:
						sumOrCount = "Count";
						break;
					case ProgramType.Discount:
						throw new InvalidOperationException("Discount program cannot have wallet operations");
					default:
						throw new ArgumentOutOfRangeException("programType", programType, null);
				}
				// Example: for Product the result reads select sum(t.Count) ... and dtype in with
				// the four quoted discriminator values resolved from the session.
				res =
					string.Format(notSentWalletTransactionsSumSqlFormat, sumOrCount,
						string.Join(",",
							new[]
							{
								typeof(PayFromBalanceTransaction),
								typeof(CancelPayFromBalanceTransaction),
								typeof(RefillWalletFromOrderTransaction),
								typeof(CancelRefillWalletFromOrderTransaction),
							}.Select(subclass => string.Format("'{0}'", session.GetDiscriminatorValue(subclass)))
						));
				// TryAdd cannot fail here, since the key was checked again while holding the lock.
				this.notSentBalanceTransactionsSumSql.TryAdd(programType, res);
			}

			return res;
		}

		/// <inheritdoc />
		public decimal GetNotSentWalletTransactionsSum(ISession session, Guest guest, Certificate certificate, Wallet wallet)
		{
			if (session == null)
			{
				throw new ArgumentNullException("session");
			}

			if (certificate == null && guest == null)
			{
				throw new ArgumentException("Both guest and certificate can't be null at the same time.");
			}

			// The program type chooses both the summed column and how the result is converted.
			var programType = wallet.Program.ProgramType;

			// Null guest or certificate is bound as a null Guid?, which turns off that condition
			// in the SQL.
			var query = session.CreateSQLQuery(this.GetNotSentWalletTransactionsSumSql(session, programType))
				.SetParameter("guestId", guest == null ? (Guid?)null : guest.Id)
				.SetParameter("certificateId", certificate == null ? (Guid?)null : certificate.Id)
				.SetGuid("walletId", wallet.Id);
			// Cancel rows carry negated amounts, so a payment of 100 and its cancel of -100 add up
			// to 0 here.
			switch (programType)
			{
				case ProgramType.Bonus:
				case ProgramType.Money:
				case ProgramType.Certificate:
					return Convert.ToDecimal(query.UniqueResult());
				case ProgramType.Product:
					// For Product the query sums an integer column, so the result is read
					// as int and widened to decimal.
					return Convert.ToInt32(query.UniqueResult());
				case ProgramType.Discount:
					throw new InvalidOperationException("Discount program cannot have wallet operations");
				default:
					throw new ArgumentOutOfRangeException("programType", programType, null);
			}
		}


		/// <inheritdoc />
		public DateTimeOffset? GetNotSentLastCloseOrderDate(ISession session, Guest guest)
		{
			// Takes every unexported, non-aborted close transaction of the guest, since a null
			// start date means no date limit.
			var transactions = GetNotResetNotSentCloseOrderTransactions(session, guest, null);
			if (transactions.IsNullOrEmpty())
			{
				return null;
			}

			// The latest creation time among those transactions.
			return transactions.Max(t => t.CreatedOn);
		}

		/// <inheritdoc />
		public IList<RefillWalletFromOrderTransaction> GetNotResetRefillWalletFromOrderTransactions(ISession session, Guest guest, Guid orderId)
		{
			if (session == null)
			{
				throw new ArgumentNullException("session");
			}

			if (guest == null)
			{
				throw new ArgumentNullException("guest");
			}

			// Ids of this guest's refills that already have a cancel transaction.
			var cancelTransactionSubQuery = QueryOver.Of<CancelRefillWalletFromOrderTransaction>()
				.Where(transaction => transaction.Guest == guest)
				.Select(r => r.ParentTransaction.Id);

			// Refills for the guest and order that have not been cancelled.
			return QueryOver.Of<RefillWalletFromOrderTransaction>()
				.Where(transaction => transaction.Guest == guest)
				.Where(Restrictions.Eq(OrderIdProperty, orderId))
				.WithSubquery.WhereProperty(r => r.Id).NotIn(cancelTransactionSubQuery)
				.GetExecutableQueryOver(session)
				.List<RefillWalletFromOrderTransaction>();
		}


		/// <inheritdoc />
		public bool CheckIfExistsByOrderId<TTransactionType>(ISession session, Guid orderId)
			where TTransactionType : Transaction
		{
			if (session == null)
			{
				throw new ArgumentNullException("session");
			}

			// Checks for one row of the given type; NHibernate also matches mapped subclasses of
			// it.
			return session.QueryOver<TTransactionType>()
				.Where(Restrictions.Eq(OrderIdProperty, orderId))
				.Take(1)
				.RowCount() > 0;
		}

		/// <inheritdoc />
		public IList<Transaction> GetNotExported(ISession session, int count)
		{
			Transaction transaction = null;

			// Correlated subquery: true when the same order has a coupon activation or
			// deactivation, or any transaction bound to a guest or certificate.
			var ordersWithCouponTransactions = QueryOver.Of<Transaction>().Where(t => t.OrderId != null)
				.And(t => (t.GetType() == typeof(CouponActivationTransaction)
						  || t.GetType() == typeof(CouponDeactivationTransaction))
						  || t.Guest != null || t.CertificateId != null)
				.And(t => t.OrderId == transaction.OrderId)
				.Select(r => r.OrderId);

			// Picks unexported states whose transaction has a guest or certificate, or whose order
			// meets the subquery, so an anonymous transaction of such an order is also exported.
			// Sorted by AutoId so the oldest go first, and at most count of them are returned.
			return session.QueryOver<TransactionExchangeState>().JoinAlias(s => s.Transaction, () => transaction)
				.WhereNot(s => s.IsExported)
				.Where(Restrictions.Disjunction()
						.Add(Subqueries.WhereExists(ordersWithCouponTransactions))
						.Add(() => transaction.Guest != null || transaction.CertificateId != null))
				.OrderBy(() => transaction.AutoId).Asc.Take(count).List()
				.Select(s => s.Transaction)
				.ToList();
		}

		/// <summary>
		/// Joins the member path found in the alias expression and the property name with a dot,
		/// giving a property string for criteria.
		/// </summary>
		private static string BuildPropertyAccess<T>(Expression<Func<T>> alias, string propertyName)
		{
			var pathToTransactionActualType = ExpressionProcessor.FindMemberExpression(alias.Body);
			return $"{pathToTransactionActualType}.{propertyName}";
		}

		/// <inheritdoc />
		public decimal GetPayFromWalletTransactionsSumOrCount(ISession session, Guid orderId, ProgramType? programType, Guid? walletId)
		{
			if (session == null)
			{
				throw new ArgumentNullException("session");
			}

			// Ids of payments of the order that a cancel transaction points to.
			var cancelTransactionsSubquery = QueryOver.Of<CancelPayFromBalanceTransaction>()
				.Where(transaction => transaction.OrderId == orderId)
				.Select(r => r.ParentTransaction.Id);

			var transactionsSubQuery = QueryOver.Of<PayFromBalanceTransaction>()
				.Where(transaction => transaction.OrderId == orderId);

			// Still an unexecuted query; filters are added to it before the sum runs.
			var unconfirmedTransactions = session.QueryOver<PayFromBalanceTransactionUnconfirmed>()
				.Where(transaction => transaction.OrderId == orderId);

			Wallet wallet = null;
			Program program = null;

			// With a program type, both queries join wallet and program to filter on ProgramType.
			if (programType != null)
			{
				transactionsSubQuery = transactionsSubQuery
					.JoinAlias(transaction => transaction.Wallet, () => wallet)
					.JoinAlias(_ => wallet.Program, () => program)
					.Where(_ => program.ProgramType == programType.Value);
				unconfirmedTransactions = unconfirmedTransactions
					.JoinAlias(transaction => transaction.Wallet, () => wallet)
					.JoinAlias(_ => wallet.Program, () => program)
					.Where(_ => program.ProgramType == programType.Value);
			}

			// The wallet filter can be combined with the program type filter or used alone.
			if (walletId != null)
			{
				transactionsSubQuery = transactionsSubQuery.Where(t => t.Wallet.Id == walletId);
				unconfirmedTransactions = unconfirmedTransactions.Where(t => t.Wallet.Id == walletId);
			}

			// The cancel exclusion applies only to confirmed payments.
			transactionsSubQuery = transactionsSubQuery
				.WithSubquery.WhereProperty(r => r.Id).NotIn(cancelTransactionsSubquery);

			// Product sums Count; every other case, including no program filter, sums Sum.
			if (programType != null && programType == ProgramType.Product)
			{
				// Example: 3 confirmed units plus 2 unconfirmed units gives 5; each part is read
				// as an int before adding.
				return transactionsSubQuery
					.GetExecutableQueryOver(session)
					.Select(Projections.Sum<PayFromBalanceTransaction>(t => t.Count))
					.SingleOrDefault<int>() +
					   unconfirmedTransactions.Select(Projections.Sum<PayFromBalanceTransactionUnconfirmed>(t => t.Count))
						   .SingleOrDefault<int>();
			}

			// Amounts of confirmed and unconfirmed payments are summed in two queries and added
			// together.
			return transactionsSubQuery
				.GetExecutableQueryOver(session)
				.Select(Projections.Sum<PayFromBalanceTransaction>(t => t.Sum))
				.SingleOrDefault<decimal>() +
				   unconfirmedTransactions.Select(Projections.Sum<PayFromBalanceTransactionUnconfirmed>(t => t.Sum))
					   .SingleOrDefault<decimal>();
		}

		/// <inheritdoc />
		public int ConfirmTransactions(ISession session, Guid orderId, Guest guest)
		{
			// Ищем незавершенные транзакции для заказа
			var unconfirmedTransactions =
				session.QueryOver<TransactionUnconfirmed>()
					.Where(t => t.OrderId == orderId).List();
			// With no unconfirmed rows nothing is added or deleted and 0 is returned.
			if (unconfirmedTransactions.Count > 0)
			{
				// Получаем готовые к сохранению транзакции
				var confirmedTransactions = unconfirmedTransactions
					.Select(ut => ut.GetConfirmed(guest));

				// Сохраняем все полученные транзакции
				confirmedTransactions.ForEach(t => Add(session, t));
				// Удаляем транзакции из списка неподтвержденных
				ClearUnconfirmedTransactions(session, orderId, true);
				// The returned number counts only the confirmed results that are
				// DiscountSumTransaction.
				return confirmedTransactions.Count(c => c is DiscountSumTransaction);
			}

			return 0;
		}

		/// <inheritdoc />
		public void ClearUnconfirmedTransactions(ISession session, Guid orderId, bool deletePayFromBalanceTransactions)
		{
			// Deletes with raw SQL, so the deleted rows are not removed from the session one by
			// one.
			var query = new StringBuilder("DELETE FROM TransactionUnconfirmed WHERE OrderId = :orderId");
			if (!deletePayFromBalanceTransactions)
			{
				// With the flag false, unconfirmed pay-from-balance and SMS rows of the order are
				// kept and every other type is deleted.
				query.Append($" and dtype != '{session.GetDiscriminatorValue(typeof(PayFromBalanceTransactionUnconfirmed))}'");
				query.Append($" and dtype != '{session.GetDiscriminatorValue(typeof(SendSmsTransactionUnconfirmed))}'");
			}
			session.CreateSQLQuery(query.ToString())
					.SetGuid("orderId", orderId)
					.ExecuteUpdate();
		}

		/// <inheritdoc />
		public void ResetTransaction(ISession session, IPayFromBalanceTransaction payFromBalanceTransaction)
		{
			if (session == null)
			{
				throw new ArgumentNullException("session");
			}

			if (payFromBalanceTransaction == null)
			{
				throw new ArgumentNullException("payFromBalanceTransaction");
			}

			// Confirmed payments are cancelled with a new transaction; unconfirmed ones are
			// deleted.
			var confirmedTransact = payFromBalanceTransaction as PayFromBalanceTransaction;

			if (confirmedTransact != null)
			{
				decimal? certificateBalance = null;

				// With no certificate the balance comes from the guest's user wallet; otherwise
				// from the certificate.
				if (confirmedTransact.CertificateId == null)
				{
					UserWallet userWallet = Repositories.UserWallet.GetNotDeleted(session, confirmedTransact.Guest, confirmedTransact.Wallet.Id);
					if (userWallet != null)
					{
						// Balance shown on the cancel: stored balance plus unexported wallet
						// movements, computed before the cancel is added so it is not counted yet.
						// It stays null when the guest has no live user wallet.
						certificateBalance = userWallet.Balance + GetNotSentWalletTransactionsSum(session, confirmedTransact.Guest, null, confirmedTransact.Wallet);
					}
				}
				else
				{
					Certificate certificate = Repositories.Certificate.GetById(session, confirmedTransact.CertificateId.Value);
					// Both the certificate and the guest are passed, so the sum is limited to
					// unexported rows matching both.
					certificateBalance = certificate.Balance + GetNotSentWalletTransactionsSum(session, confirmedTransact.Guest, certificate, confirmedTransact.Wallet);
				}

				// The cancel copies the payment's order, certificate and wallet and holds the
				// negated Sum; OrderId must have a value here.
				CancelPayFromBalanceTransaction cancelTransact = new CancelPayFromBalanceTransaction(confirmedTransact, confirmedTransact.Guest, confirmedTransact.OrderId.Value, confirmedTransact.CertificateId, confirmedTransact.Wallet, -confirmedTransact.Sum, certificateBalance, SystemTime.Now);

				// A payment with an item count gets a negated count, so Product wallet sums also
				// net to zero.
				if (payFromBalanceTransaction.Count != null)
				{
					cancelTransact.Count = -payFromBalanceTransaction.Count.Value;
				}

				// Going through Add also creates the cancel's exchange state, so it is exported
				// like any transaction.
				Repositories.Transaction.Add(session, cancelTransact);
			}
			else if (payFromBalanceTransaction is PayFromBalanceTransactionUnconfirmed)
			{
				Repositories.Transaction.Remove(session, (PayFromBalanceTransactionUnconfirmed)payFromBalanceTransaction);
			}
			else
			{
				// Any other implementation of the interface cannot be reset.
				throw new NotSupportedException($"Transaction of type {payFromBalanceTransaction.GetType()} cannot be reset.");
			}
		}

		/// <inheritdoc />
		public void ResetTransaction(ISession session, RefillWalletFromOrderTransaction transaction)
		{
			if (session == null)
			{
				throw new ArgumentNullException("session");
			}

			if (transaction == null)
			{
				throw new ArgumentNullException("transaction");
			}

			ResetRefillWalletFromOrderTransaction(session, transaction);
		}

		private void ResetRefillWalletFromOrderTransaction(ISession session, RefillWalletFromOrderTransaction inputTransaction)
		{
			if (session == null)
			{
				throw new ArgumentNullException("session");
			}

			if (inputTransaction == null)
			{
				throw new ArgumentNullException("inputTransaction");
			}

			// Balance is taken only from the guest's user wallet; refills have no certificate
			// branch.
			UserWallet userWallet = Repositories.UserWallet.GetNotDeleted(session, inputTransaction.Guest, inputTransaction.Wallet.Id);
			decimal? balance = null;
			if (userWallet != null)
			{
				balance = userWallet.Balance + GetNotSentWalletTransactionsSum(session, inputTransaction.Guest, null, inputTransaction.Wallet);
			}

			// The cancel points at the refill, keeps its order and wallet, and carries the negated
			// Sum with the balance computed just above.
			CancelRefillWalletFromOrderTransaction cancelTransaction = new CancelRefillWalletFromOrderTransaction(inputTransaction, inputTransaction.Guest, inputTransaction.OrderId.Value, inputTransaction.Wallet, -inputTransaction.Sum, balance, SystemTime.Now);

			Repositories.Transaction.Add(session, cancelTransaction);
		}

		#endregion
	}
}
