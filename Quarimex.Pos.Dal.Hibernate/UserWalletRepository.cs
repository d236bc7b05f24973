/*
 * Keeps each guest's per-wallet record (UserWallet) and looks up certificates through NHibernate.
 * GetOrCreateOrRestore reuses a live row, or revives a deleted one, before it creates a new row.
 * Import writes a row under the id main sent. Export by revision, balance listings and refills are
 * left to main and throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using braratroNet.Common.Hibernate.DAL;
using NHibernate;
using Quarimex.Pos.Domain.BO;
using Quarimex.Pos.Domain.BO.Transaction;
using Quarimex.Pos.Domain.Dal;

namespace Quarimex.Pos.Dal.Hibernate
{
	public class UserWalletRepository : Repository<UserWallet>, IUserWalletRepository
	{
		/// <summary>
		/// User wallets keep no revision here, so there is nothing to export by revision.
		/// </summary>
		public IList<UserWallet> GetNotSentToMainEntities(ISession session, long revision, int lastModifiedHash, Guid? lastKnownId, int? count)
		{
			throw new NotSupportedException("User wallets keep no revision on this POS.");
		}

		public IList<UserWalletBalanceInfo> GetNotDeleted(ISession session, Guest guest)
		{
			throw new NotSupportedException("Balance infos are not kept on this POS.");
		}

		public UserWallet GetNotDeleted(ISession session, Guest guest, Guid walletId)
		{
			// SingleOrDefault throws if the guest has two live rows for this wallet, and returns
			// null if there are none.
			return session.QueryOver<UserWallet>().Where(w => w.Guest == guest && w.Wallet.Id == walletId && !w.IsDeleted).SingleOrDefault();
		}

		public UserWallet GetOrCreateOrRestore(ISession session, Guest guest, Wallet wallet)
		{
			// Ascending order on IsDeleted prefers a live row, so a deleted row is revived only
			// when no live one exists.
			var userWallet = session.QueryOver<UserWallet>().Where(w => w.Guest == guest && w.Wallet == wallet)
				.OrderBy(w => w.IsDeleted).Asc.Take(1).SingleOrDefault();
			if (userWallet == null)
			{
				userWallet = new UserWallet { Id = Guid.NewGuid(), Guest = guest, Wallet = wallet };
				Add(session, userWallet);
			}
			else if (userWallet.IsDeleted)
			{
				// Reviving keeps the row's Id and Balance and clears only the deletion marks.
				userWallet.IsDeleted = false;
				userWallet.WhenDeleted = null;
			}
			return userWallet;
		}

		/// <summary>
		/// Stores the wallet as main sent it; lastModifiedHash is not kept here.
		/// </summary>
		public void Import(ISession session, Guid id, Guest guest, Wallet wallet, decimal balance, int lastModifiedHash, bool isDeleted)
		{
			// Rows are matched by the id from main, not by guest and wallet. An existing row is
			// persistent in the session, so its changes need no Add; only a new row is added.
			var userWallet = session.Get<UserWallet>(id);
			var isNew = userWallet == null;
			userWallet = userWallet ?? new UserWallet { Id = id };
			userWallet.Guest = guest;
			userWallet.Wallet = wallet;
			userWallet.Balance = balance;
			userWallet.IsDeleted = isDeleted;
			if (isNew)
				Add(session, userWallet);
		}

		public RefillWalletFromOrderTransaction RefillFromOrder(ISession session, UserWallet userWallet, Guid? marketingCampainId, decimal sum,
			PosOrder order, bool sendCustomSms)
		{
			throw new NotSupportedException("Wallets are refilled by main on this POS.");
		}
	}

	public class CertificateRepository : Repository<Domain.BO.Certificate.Certificate>, ICertificateRepository
	{
		public Domain.BO.Certificate.Certificate TryGetByNumber(ISession session, string number)
		{
			// Take(1) picks one of the rows if a number repeats.
			return session.QueryOver<Domain.BO.Certificate.Certificate>().Where(c => c.Number == number).Take(1).SingleOrDefault();
		}

		public Domain.BO.Certificate.Certificate TryGetUsableById(ISession session, Guid id)
		{
			var certificate = session.Get<Domain.BO.Certificate.Certificate>(id);
			// A certificate that exists but cannot be used comes back as null, the same as a
			// missing one.
			return certificate != null && certificate.CanBeUsed ? certificate : null;
		}
	}
}
