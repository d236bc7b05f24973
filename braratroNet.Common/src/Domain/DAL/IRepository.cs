using System;
using System.Collections.Generic;
using NHibernate;

namespace braratroNet.Common.Domain.DAL
{
	/// <summary>
	/// Basic persistence of one entity type within the caller's session.
	/// </summary>
	public interface IRepository<T>
	{
		void Add(ISession session, T entity);

		void Update(ISession session, T entity);

		void Remove(ISession session, T entity);

		/// <summary>
		/// Throws when there is no entity with this id.
		/// </summary>
		T GetById(ISession session, Guid id);

		IList<T> GetAll(ISession session);
	}

	/// <summary>
	/// Entities exported to the main server by revision: those at or after the given revision,
	/// continuing after lastKnownId within that revision, at most count of them.
	/// </summary>
	public interface ISyncedRevisionedRepository<T>
	{
		IList<T> GetNotSentToMainEntities(ISession session, long revision, int lastModifiedHash, Guid? lastKnownId, int? count);
	}

	/// <summary>
	/// Runs work in a session with its own transaction: committed on success, rolled back when the
	/// work throws.
	/// </summary>
	public interface ISessionManager
	{
		void RunTransacted(Action<ISession> action);

		T CallTransacted<T>(Func<ISession, T> func);
	}
}
