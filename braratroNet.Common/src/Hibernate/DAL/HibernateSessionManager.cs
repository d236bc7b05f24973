/*
 * Each call gets its own NHibernate session and transaction. RunTransacted goes through
 * CallTransacted with a dummy result, so both share one commit and rollback path.
 */
using System;
using braratroNet.Common.Domain.DAL;
using NHibernate;

namespace braratroNet.Common.Hibernate.DAL
{
	public class HibernateSessionManager : ISessionManager
	{
		public HibernateSessionManager(ISessionFactory sessionFactory)
		{
			SessionFactory = sessionFactory;
		}

		public ISessionFactory SessionFactory { get; }

		public void RunTransacted(Action<ISession> action)
		{
			CallTransacted(session =>
			{
				action(session);
				return 0;
			});
		}

		public T CallTransacted<T>(Func<ISession, T> func)
		{
			using (var session = SessionFactory.OpenSession())
			using (var transaction = session.BeginTransaction())
			{
				// Disposing an uncommitted transaction rolls it back, so a throwing func leaves
				// nothing behind.
				var result = func(session);
				// Reached only when func returns normally. Committing before disposal is what
				// keeps the work.
				transaction.Commit();
				return result;
			}
		}
	}
}
