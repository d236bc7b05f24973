using System;
using braratroNet.Common.Hibernate.Exceptions;
using NHibernate;
using NHibernate.Persister.Entity;

namespace braratroNet.Common.Hibernate
{
	public static class SessionExtensions
	{
		/// <summary>
		/// The only row of a settings-like entity, or null when there is none; several rows throw.
		/// </summary>
		public static T TryGetSingleton<T>(this ISession session) where T : class
		{
			return session.QueryOver<T>().SingleOrDefault();
		}

		public static T GetSingleton<T>(this ISession session) where T : class
		{
			return session.TryGetSingleton<T>()
				?? throw new DataAccessException(Util.GetMessage("{0} is not set", typeof(T).Name), Util.GetMessage("{0} is not set", typeof(T).Name));
		}

		/// <summary>
		/// The value the mapping stores in the discriminator column for the class, unquoted.
		/// </summary>
		public static string GetDiscriminatorValue(this ISession session, Type type)
		{
			var persister = (IQueryable)session.SessionFactory.GetClassMetadata(type);
			return persister.DiscriminatorValue?.ToString();
		}
	}
}
