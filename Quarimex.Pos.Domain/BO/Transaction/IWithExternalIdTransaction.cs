/*
 * Lets a transaction carry a nullable, settable external transaction identifier.
 */
using System;

namespace Quarimex.Pos.Domain.BO.Transaction
{
	public interface IWithExternalIdTransaction
	{
		Guid? ExternalTransactionId { get; set; }
	}
}
