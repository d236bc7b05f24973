/*
 * Tests transaction repository queries on SQLite. The constructor creates, in one transaction, a
 * guest, a bonus program with a wallet and the guest's user wallet with a balance of 100. Add
 * commits one transaction on its own, and Pay adds a balance payment for order1.
 * SeedWalletMovements builds the same order-1 mix for several tests. The tests check which
 * transactions count as not exported, not sent or not reset, and the sums and counts built from
 * them.
 */
using System;
using System.Linq;
using Quarimex.Pos.Domain;
using Quarimex.Pos.Domain.BO;
using Quarimex.Pos.Domain.BO.Certificate;
using Quarimex.Pos.Domain.BO.Transaction;
using Xunit;

namespace Quarimex.Pos.Dal.Hibernate.Tests
{
	public class TransactionRepositoryTests : PosDb
	{
		/// <summary>
		/// Time given to most transactions; the close-order test offsets it by hours.
		/// </summary>
		private static readonly DateTimeOffset T0 = new DateTimeOffset(2026, 3, 1, 10, 0, 0, TimeSpan.FromHours(3));
		/// <summary>
		/// Three order ids; order3 only ever gets a coupon activation.
		/// </summary>
		private readonly Guid order1 = Guid.NewGuid(), order2 = Guid.NewGuid(), order3 = Guid.NewGuid();
		private Guest guest;
		private Wallet wallet;
		private UserWallet userWallet;

		public TransactionRepositoryTests()
		{
			Run(s =>
			{
				guest = Repositories.Guest.CreateNewGuest(s, "+100", "Ann", null);
				var program = new Program { Id = Guid.NewGuid(), ProgramType = ProgramType.Bonus };
				wallet = new Wallet { Id = Guid.NewGuid(), Program = program };
				s.Save(program);
				s.Save(wallet);
				userWallet = Repositories.UserWallet.GetOrCreateOrRestore(s, guest, wallet);
				// Starting balance of the guest's wallet.
				userWallet.Balance = 100;
			});
		}

		private T Add<T>(T transaction) where T : Transaction
		{
			// Each Add commits on its own, so later queries see the row.
			Run(s => Repositories.Transaction.Add(s, transaction));
			return transaction;
		}

		private PayFromBalanceTransaction Pay(decimal sum, Guid? certificateId = null) =>
			Add(new PayFromBalanceTransaction(guest, order1, certificateId, wallet, sum, null, null, null, T0));

		/// <summary>
		/// Order 1: payments 10 and 20 (reset), refills 3 and 4 (reset), an unconfirmed payment of 6.
		/// </summary>
		private (PayFromBalanceTransaction pay, RefillWalletFromOrderTransaction refill, PayFromBalanceTransactionUnconfirmed unconfirmed) SeedWalletMovements()
		{
			var pay = Pay(10);
			var resetPay = Pay(20);
			var refill = Add(new RefillWalletFromOrderTransaction(guest, order1, wallet, 3, null, T0));
			var resetRefill = Add(new RefillWalletFromOrderTransaction(guest, order1, wallet, 4, null, T0));
			var unconfirmed = new PayFromBalanceTransactionUnconfirmed(guest, order1, null, wallet, 6, null, null, null, T0);
			// Two movements are reset in one transaction, and the unconfirmed payment is saved
			// directly.
			Run(s =>
			{
				// The cast picks the payment overload of ResetTransaction.
				Repositories.Transaction.ResetTransaction(s, (IPayFromBalanceTransaction)resetPay);
				Repositories.Transaction.ResetTransaction(s, resetRefill);
				s.Save(unconfirmed);
			});
			return (pay, refill, unconfirmed);
		}

		[Fact]
		public void GetNotExportedTakesUnsentTransactionsOfOrdersWithGuestCertificateOrCoupon()
		{
			var close = Add(new CloseOrderTransaction(guest, order1, null, 50, T0));
			var guestlessOfSameOrder = Add(new DiscountSumTransaction(null, order1, 5, T0));
			Add(new DiscountSumTransaction(null, order2, 7, T0));
			var coupon = Add(new CouponActivationTransaction(null, order3, T0));
			var exported = Add(new CloseOrderTransaction(guest, Guid.NewGuid(), null, 1, T0));
			Run(s => Repositories.TransactionExchangeState.SetStateForTransactions(s, new Transaction[] { exported }, DateTime.Now));

			// Expected are order1's close, order1's guestless discount (its order has a guest
			// transaction) and order3's coupon. Order2's guestless discount and the exported close
			// are left out.
			Assert.Equal(new[] { close.Id, guestlessOfSameOrder.Id, coupon.Id }, Call(s => Repositories.Transaction.GetNotExported(s, 10)).Select(t => t.Id));
			// A limit of 2 keeps only the first two in the same order.
			Assert.Equal(new[] { close.Id, guestlessOfSameOrder.Id }, Call(s => Repositories.Transaction.GetNotExported(s, 2)).Select(t => t.Id));
			Run(s => Repositories.TransactionExchangeState.ResetAll(s));
			// After ResetAll, the exported transaction counts as not exported again.
			Assert.Contains(exported.Id, Call(s => Repositories.Transaction.GetNotExported(s, 10)).Select(t => t.Id));
		}

		[Fact]
		public void UnsentWalletMovementsLeaveOutResetAndExportedOnes()
		{
			var (pay, _, unconfirmed) = SeedWalletMovements();

			// 13 is the 10 payment plus the 3 refill; the reset 20 and 4 are left out, and so is
			// the unconfirmed 6.
			Assert.Equal(13m, Call(s => Repositories.Transaction.GetNotSentWalletTransactionsSum(s, guest, null, wallet)));
			// The payment list includes the unconfirmed 6, even though the sum did not.
			Assert.Equal(new[] { pay.Id, unconfirmed.Id },
				Call(s => Repositories.Transaction.GetNotResetNotSentPayFromWalletTransactions(s, guest, wallet.Id)).Select(t => t.Id));
			Assert.Equal(1, Call(s => Repositories.Transaction.GetNotResetNotSentRefillWalletFromOrderTransactionsCount(s, userWallet)));

			// Once pay is marked exported it drops out of both results: the sum becomes 13 - 10 =
			// 3.
			Run(s => Repositories.TransactionExchangeState.SetStateForTransactions(s, new Transaction[] { pay }, DateTime.Now));
			Assert.Equal(new[] { unconfirmed.Id },
				Call(s => Repositories.Transaction.GetNotResetNotSentPayFromWalletTransactions(s, guest, wallet.Id)).Select(t => t.Id));
			Assert.Equal(3m, Call(s => Repositories.Transaction.GetNotSentWalletTransactionsSum(s, guest, null, wallet)));
		}

		[Fact]
		public void UnsentCloseOrderTransactionsLeaveOutAbortedOrders()
		{
			// No close exists yet, so the date is null.
			Assert.Null(Call(s => Repositories.Transaction.GetNotSentLastCloseOrderDate(s, guest)));
			Add(new CloseOrderTransaction(guest, order1, null, 100, T0));
			Add(new CloseOrderTransaction(guest, order2, null, 40, T0.AddHours(1)));
			Add(new AbortOrderTransaction(guest, order2, null, T0.AddHours(2)));

			// Order2's close of 40 is followed by an abort, so only order1's 100 counts.
			Assert.Equal(100m, Call(s => Repositories.Transaction.GetNotResetNotSentCloseOrderTransactionsSum(s, guest, null)));
			// Order1's close at T0 counts from T0 but not from one minute later; the aborted close
			// of order2 never counts.
			Assert.Equal(1, Call(s => Repositories.Transaction.GetNotResetNotSentCloseOrderTransactionsCount(s, guest, T0)));
			Assert.Equal(0, Call(s => Repositories.Transaction.GetNotResetNotSentCloseOrderTransactionsCount(s, guest, T0.AddMinutes(1))));
			// The latest unsent close date is T0, because the later close belongs to the aborted
			// order.
			Assert.Equal(T0, Call(s => Repositories.Transaction.GetNotSentLastCloseOrderDate(s, guest)));
		}

		[Fact]
		public void OrderChecksAndSums()
		{
			var (pay, refill, unconfirmed) = SeedWalletMovements();
			var externalId = Guid.NewGuid();
			Add(new RefundTransaction(guest, order1, null, 15, externalId, T0));
			Add(new CloseOrderTransaction(guest, order1, null, 100, T0));
			Add(new CloseOrderTransaction(guest, order2, null, 100, T0));
			Add(new AbortOrderTransaction(guest, order2, null, T0));

			Run(s =>
			{
				var r = Repositories.Transaction;
				// order1 is closed; order2 was closed then aborted; order3 has no transactions.
				Assert.Equal((true, false, false), (r.IsOrderClosed(s, order1), r.IsOrderClosed(s, order2), r.IsOrderClosed(s, order3)));
				Assert.True(r.CheckIfExistsByOrderId<RefundTransaction>(s, order1));
				Assert.False(r.CheckIfExistsByOrderId<RefundTransaction>(s, order2));
				Assert.Equal((true, false), (r.CheckIfRefundTransactionExists(s, order1, externalId), r.CheckIfRefundTransactionExists(s, order1, Guid.NewGuid())));
				Assert.Equal(15m, r.GetRefundTransactions(s, order1).Single().Sum);
				// Only the 10 payment is not cancelled; the reset 20 is excluded.
				Assert.Equal(10m, r.GetNotCanceledMoneyTransactionsSum<PayFromBalanceTransaction, CancelPayFromBalanceTransaction>(s, new PosOrder { Id = order1 }));
				Assert.Equal(new[] { pay.Id, unconfirmed.Id }, r.GetNotResetPayFromBalanceTransactions(s, guest, null, order1).Select(t => t.Id));
				Assert.Equal(new[] { refill.Id }, r.GetNotResetRefillWalletFromOrderTransactions(s, guest, order1).Select(t => t.Id));
				// 16 is the 10 payment plus the unconfirmed 6. Filtering by the Bonus program type
				// or by the wallet id both match, while the Money type gives 0.
				Assert.Equal(16m, r.GetPayFromWalletTransactionsSumOrCount(s, order1, ProgramType.Bonus, null));
				Assert.Equal(16m, r.GetPayFromWalletTransactionsSumOrCount(s, order1, null, wallet.Id));
				Assert.Equal(0m, r.GetPayFromWalletTransactionsSumOrCount(s, order1, ProgramType.Money, null));
				Assert.Equal(8, r.GetAllByOrderId(s, order1).Count);
			});
		}

		[Fact]
		public void ConfirmTransactionsStoresUnconfirmedOnesAndClearsThem()
		{
			Run(s =>
			{
				// Both unconfirmed transactions are stored without a guest.
				s.Save(new PayFromBalanceTransactionUnconfirmed(null, order1, null, wallet, 6, 2, null, null, T0));
				s.Save(new SendSmsTransactionUnconfirmed(null, order1, T0));
			});
			// With false, clearing is expected to keep both rows.
			Run(s => Repositories.Transaction.ClearUnconfirmedTransactions(s, order1, false));
			Assert.Equal(2, Call(s => s.QueryOver<TransactionUnconfirmed>().RowCount()));

			Assert.Equal(0, Call(s => Repositories.Transaction.ConfirmTransactions(s, order1, guest)));

			// Confirming removed every unconfirmed row and stored a confirmed transaction of the
			// matching type for each, carrying the guest.
			Assert.Equal(0, Call(s => s.QueryOver<TransactionUnconfirmed>().RowCount()));
			var confirmed = Call(s => Repositories.Transaction.GetAllByOrderId(s, order1));
			Assert.Equal(new[] { typeof(PayFromBalanceTransaction), typeof(SendSmsTransaction) }, confirmed.Select(t => t.GetType()).OrderBy(t => t.Name));
			Assert.All(confirmed, t => Assert.Equal(guest.Id, t.Guest.Id));
			// Both confirmed transactions count as not exported.
			Assert.Equal(2, Call(s => Repositories.Transaction.GetNotExported(s, 10)).Count);
		}

		[Fact]
		public void ResetTransactionAddsCancelWithRecomputedBalanceOrDeletesUnconfirmed()
		{
			var pay = Pay(20);
			var refill = Add(new RefillWalletFromOrderTransaction(guest, order1, wallet, 3, null, T0));
			var certificate = new Certificate(Guid.NewGuid(), "S", "7", CertificateType.MultipleUse, CertificateStatus.Activated, T0, 50, 50, 30);
			Run(s => Repositories.Certificate.Add(s, certificate));
			var certificatePay = Pay(5, certificate.Id);
			var unconfirmed = new PayFromBalanceTransactionUnconfirmed(guest, order1, null, wallet, 6, null, null, null, T0);
			Run(s => s.Save(unconfirmed));

			Run(s => Repositories.Transaction.ResetTransaction(s, (IPayFromBalanceTransaction)pay));
			Run(s => Repositories.Transaction.ResetTransaction(s, refill));
			Run(s => Repositories.Transaction.ResetTransaction(s, (IPayFromBalanceTransaction)certificatePay));
			Run(s => Repositories.Transaction.ResetTransaction(s, unconfirmed));

			var cancels = Call(s => s.QueryOver<WalletTransaction>().List().OfType<ICancelTransaction>().Cast<WalletTransaction>().ToList());
			// Each reset of a confirmed transaction adds a cancel with the negated sum and a
			// recomputed balance (128, 108 and 55 in turn).
			Assert.Equal(new (Guid, decimal, decimal?)[] { (pay.Id, -20, 128), (refill.Id, -3, 108), (certificatePay.Id, -5, 55) },
				cancels.Select(c => (((ICancelTransaction)c).ParentTransactionId, c.Sum, c.Balance)));
			// Resetting the unconfirmed payment deleted it instead of adding a cancel.
			Assert.Equal(0, Call(s => s.QueryOver<TransactionUnconfirmed>().RowCount()));
		}

		[Fact]
		public void RemoveDeletesTransactionWithItsExchangeState()
		{
			var pay = Pay(10);
			// The transaction is loaded in the same session before it is removed.
			Run(s => Repositories.Transaction.Remove(s, Repositories.Transaction.GetById(s, pay.Id)));
			// Both tables end up empty, so the transaction's exchange state was removed along with
			// it.
			Assert.Equal((0, 0), Call(s => (s.QueryOver<Transaction>().RowCount(), s.QueryOver<TransactionExchangeState>().RowCount())));
		}
	}
}
