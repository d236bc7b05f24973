/*
 * Links a cancelling transaction to its parent, by covariant object or Guid.
 */
using System;

namespace Quarimex.Pos.Domain.BO.Transaction
{
	public interface ICancelTransaction<out T>
	{
		T ParentTransaction { get; }
	}

	public interface ICancelTransaction
	{
		Guid ParentTransactionId { get; }
	}
}
