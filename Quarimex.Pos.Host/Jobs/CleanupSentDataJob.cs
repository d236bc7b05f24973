/*
 * Deletes expired orders along with their transactions. Expired orders are fetched first; then,
 * inside one transaction, each order's transactions are removed in rounds. A cancel transaction is
 * deleted only once its parent is gone. An order itself is removed only when none of its
 * transactions remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quarimex.Pos.Domain.BO.Transaction;
using braratroNet.Common.Hibernate;
using braratroNet.Common.Hibernate.PeriodicalTasks;
using Brarovo.Framework.Common;

namespace Quarimex.Pos.Host.Jobs
{
    internal class CleanupSentDataJob : BaseJob
    {
        public TimeSpan ExpirationPeriod { get; set; }

        protected override void ExecuteInternal(Quartz.IJobExecutionContext context, IJobExceptionHandler exceptionHandler)
        {
            var ordersToDelete = Domain.Repositories.Order.GetExpiredOrders(ExpirationPeriod);
            Log.Info($"Expired orders amount = {ordersToDelete.Count}");
            SessionManager.RunTransacted(session =>
            {
                foreach (var order in ordersToDelete)
                {
                    // Fresh for each order, holding the ids already deleted for that order.
                    var deletedTransaction = new List<Guid>();
                    var transactions = Domain.Repositories.Transaction.GetAllByOrderId(session, order.Id);
                    while (transactions.Any())
                    {
                        var deletedBefore = deletedTransaction.Count;
                        // The Where clause is evaluated lazily while the loop adds ids. A cancel
                        // that follows its parent is therefore deleted in the same round, while
                        // one that precedes its parent waits for the next round.
                        foreach (var trans in transactions.Where(t =>
                            !(t is ICancelTransaction) ||
                            deletedTransaction.Contains(((ICancelTransaction) t).ParentTransactionId)))
                        {
                            Domain.Repositories.Transaction.Remove(session, trans);
                            deletedTransaction.Add(trans.Id);
                        }
                        // A round that deletes nothing means the remaining cancels have parents
                        // that are not in the deleted set. The loop logs them and stops rather
                        // than looping forever.
                        if (deletedTransaction.Count > deletedBefore)
                            transactions.Remove(transactions.Where(t => deletedTransaction.Contains(t.Id)).ToList());
                        else
                        {
                            Log.Error(
                                $"Failed to delete transactions {string.Join(",", transactions.Select(t => t.Id))} for order {order.Id}");
                            break;
                        }
                    }

                    // After a stalled round, leftover transactions keep the order in place.
                    if (transactions.IsNullOrEmpty())
                    {
                        Domain.Repositories.Order.Remove(order);
                    }
                }
            });
        }
    }
}
