/*
 * Maps each repository operation straight onto the caller's NHibernate session. Transactions stay
 * with whoever opened the session.
 */
using System;
using System.Collections.Generic;
using braratroNet.Common.Domain.DAL;
using braratroNet.Common.Hibernate.Exceptions;
using NHibernate;

namespace braratroNet.Common.Hibernate.DAL
{
	/// <summary>
	/// NHibernate repository of one entity type; derived repositories override what differs.
	/// </summary>
	public class Repository<T> : IRepository<T> where T : class
	{
		public virtual void Add(ISession session, T entity)
		{
			session.Save(entity);
		}

		public virtual void Update(ISession session, T entity)
		{
			session.Update(entity);
		}

		public virtual void Remove(ISession session, T entity)
		{
			session.Delete(entity);
		}

		public virtual T GetById(ISession session, Guid id)
		{
			var message = Util.GetMessage("{0} with id {1} not found", typeof(T).Name, id);
			// Session.Get yields null for a missing row. The ?? turns that into a
			// DataAccessException whose message and user message are the same text.
			return session.Get<T>(id) ?? throw new DataAccessException(message, message);
		}

		public virtual IList<T> GetAll(ISession session)
		{
			return session.QueryOver<T>().List();
		}
	}
}
