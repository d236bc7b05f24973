/*
 * Read-only view of a payment from a wallet, with sum, optional count, time and IDs.
 */
using System;

namespace Quarimex.Pos.Domain.BO.Transaction
{
	public interface IPayFromBalanceTransaction
	{
		decimal Sum { get; }

		int? Count { get; }

		DateTimeOffset CreatedOn { get; }

		Guid? ExternalTransactionId { get; }

		Wallet Wallet { get; }

		Guid Id { get; }
	}
}
