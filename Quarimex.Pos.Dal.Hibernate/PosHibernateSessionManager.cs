using System;
using System.IO;
using braratroNet.Common.Domain.BO.DB;
using braratroNet.Common.Hibernate.DAL;
using NHibernate;
using NHibernate.Tool.hbm2ddl;
using Quarimex.Pos.Dal.Hibernate.Sqlite;
using Quarimex.Pos.Domain;

namespace Quarimex.Pos.Dal.Hibernate
{
	/// <summary>
	/// The POS's session manager on the vendor's database: creates the missing tables from the
	/// mappings (a new database gets its one DBVersion row) and hands the repositories to
	/// <see cref="Repositories"/>.
	/// </summary>
	public class PosHibernateSessionManager : HibernateSessionManager
	{
		public PosHibernateSessionManager(SqliteVendorSpecificFactory vendorSpecificFactory)
			: base(BuildSessionFactory(vendorSpecificFactory, out var isNewDatabase))
		{
			Repositories.Factory = new PosRepositoryFactory();
			if (isNewDatabase)
				RunTransacted(session => Repositories.DBVersion.Add(session, new DBVersion { Id = Guid.NewGuid() }));
		}

		private static ISessionFactory BuildSessionFactory(SqliteVendorSpecificFactory vendorSpecificFactory, out bool isNewDatabase)
		{
			isNewDatabase = !File.Exists(vendorSpecificFactory.DatabaseFile);
			var configuration = vendorSpecificFactory.CreateConfiguration();
			configuration.AddMapping(PosMapping.Create());
			new SchemaUpdate(configuration).Execute(false, true);
			return configuration.BuildSessionFactory();
		}
	}
}
