using braratroNet.Common.Hibernate.DAL;
using NHibernate;
using NHibernate.Tool.hbm2ddl;
using Quarimex.Pos.Dal.Hibernate.Sqlite;
using Quarimex.Pos.Domain;

namespace Quarimex.Pos.Dal.Hibernate
{
	/// <summary>
	/// The POS's session manager on the vendor's database: creates the missing tables from the
	/// mappings and hands the repositories to <see cref="Repositories"/>.
	/// </summary>
	public class PosHibernateSessionManager : HibernateSessionManager
	{
		public PosHibernateSessionManager(SqliteVendorSpecificFactory vendorSpecificFactory)
			: base(BuildSessionFactory(vendorSpecificFactory))
		{
			Repositories.Factory = new PosRepositoryFactory();
		}

		private static ISessionFactory BuildSessionFactory(SqliteVendorSpecificFactory vendorSpecificFactory)
		{
			var configuration = vendorSpecificFactory.CreateConfiguration();
			configuration.AddMapping(PosMapping.Create());
			new SchemaUpdate(configuration).Execute(false, true);
			return configuration.BuildSessionFactory();
		}
	}
}
