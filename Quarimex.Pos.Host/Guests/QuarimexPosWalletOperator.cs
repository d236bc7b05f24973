/*
 * Lists a guest's wallet links through the session passed in. The not-deleted condition is added
 * to the query only when deleted wallets are excluded.
 */
using System;
using System.Collections.Generic;
using NHibernate;

namespace Quarimex.Pos.Domain.BO.WirePay
{
	/// <summary>
	/// A guest's wallets within the caller's session.
	/// </summary>
	public class QuarimexPosWalletOperator
	{
		private readonly ISession session;

		public QuarimexPosWalletOperator(ISession session)
		{
			this.session = session;
		}

		public IList<UserWallet> GetUserWallets(Guid guestId, bool includeDeleted)
		{
			var query = session.QueryOver<UserWallet>().Where(uw => uw.Guest.Id == guestId);
			return includeDeleted ? query.List() : query.Where(uw => !uw.IsDeleted).List();
		}
	}
}
