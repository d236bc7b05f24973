/*
 * Ties one SQLite database file to the common vendor abstraction. The factory keeps the connection
 * string, derives the file path from its Data Source, and builds an NHibernate configuration with
 * the SQLite dialect and MonoSqliteDriver. SqliteDbInitializer then works on that file directly,
 * copying it for a backup or deleting it.
 */
using System;
using System.IO;
using braratroNet.Common;
using braratroNet.Common.Domain.DAL;
using Mono.Data.Sqlite;
using NHibernate.Cfg;
using NHibernate.Dialect;

namespace Quarimex.Pos.Dal.Hibernate.Sqlite
{
	/// <summary>
	/// The SQLite vendor: connectionString names the database file, e.g. "Data Source=/var/lib/pos/pos.db".
	/// </summary>
	public class SqliteVendorSpecificFactory : IVendorSpecificFactory, IConnectionStringHelper
	{
		public SqliteVendorSpecificFactory(string connectionString)
		{
			ConnectionString = connectionString;
		}

		public string ConnectionString { get; }

		/// <summary>
		/// The path is parsed from ConnectionString on each read, so it always follows that string.
		/// </summary>
		public string DatabaseFile => new SqliteConnectionStringBuilder(ConnectionString).DataSource;

		public DbInitializer GetDbInitializer() => new SqliteDbInitializer(DatabaseFile);

		public IConnectionStringHelper GetConnectionStringHelper() => this;

		public Configuration CreateConfiguration()
		{
			return new Configuration().DataBaseIntegration(db =>
			{
				db.Dialect<SQLiteDialect>();
				db.Driver<MonoSqliteDriver>();
				db.ConnectionString = ConnectionString;
			});
		}
	}

	public class SqliteDbInitializer : DbInitializer
	{
		private readonly string databaseFile;

		public SqliteDbInitializer(string databaseFile)
		{
			this.databaseFile = databaseFile;
		}

		public override string BackupDatabase(string directory)
		{
			Directory.CreateDirectory(directory);
			// The backup keeps the file's base name and extension around a local-time stamp, for
			// example pos.db becomes pos_<stamp>.db. Two backups within the format's resolution
			// get the same name, and the second overwrites the first.
			var backupPath = Path.Combine(directory,
				$"{Path.GetFileNameWithoutExtension(databaseFile)}_{DateTime.Now.ToString(CommonConstants.FileNameDateTimeFormat)}{Path.GetExtension(databaseFile)}");
			File.Copy(databaseFile, backupPath, true);
			return backupPath;
		}

		public override void DropDatabase()
		{
			// File.Delete does not throw when the file is already gone.
			File.Delete(databaseFile);
		}
	}
}
