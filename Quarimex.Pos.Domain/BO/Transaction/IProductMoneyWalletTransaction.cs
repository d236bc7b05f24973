/*
 * Exposes a transaction's sum, optional count and the wallet it affects.
 */
namespace Quarimex.Pos.Domain.BO.Transaction
{
	public interface IProductMoneyWalletTransaction
	{
		decimal Sum { get; }

		int? Count { get; }

		Wallet Wallet { get; }
	}
}
