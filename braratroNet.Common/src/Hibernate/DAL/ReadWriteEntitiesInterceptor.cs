using NHibernate;

namespace braratroNet.Common.Hibernate.DAL
{
	/// <summary>
	/// Interceptor of the sessions that read and write entities here. LastModifiedHash marks
	/// changes made on this side, so they are told apart from those imported from main (1).
	/// </summary>
	public class ReadWriteEntitiesInterceptor : EmptyInterceptor
	{
		public static readonly int LastModifiedHash = 2;
	}
}
