/*
 * Lets NHibernate reach SQLite through Mono.Data.Sqlite. The overrides supply that provider's
 * connection and command classes and use the @ prefix for parameters in both SQL and parameter
 * names. They also declare one open reader per connection, multi-statement batches via
 * BasicResultSetsCommand, and no null enlistment.
 */
using System.Data.Common;
using Mono.Data.Sqlite;
using NHibernate.Driver;

namespace Quarimex.Pos.Dal.Hibernate.Sqlite
{
	/// <summary>
	/// NHibernate driver over Mono's SQLite provider, with the settings of NHibernate's SQLite driver.
	/// </summary>
	public class MonoSqliteDriver : DriverBase
	{
		public override DbConnection CreateConnection() => new SqliteConnection();

		public override DbCommand CreateCommand() => new SqliteCommand();

		public override bool UseNamedPrefixInSql => true;

		public override bool UseNamedPrefixInParameter => true;

		public override string NamedPrefix => "@";

		public override bool SupportsMultipleOpenReaders => false;

		public override bool SupportsMultipleQueries => true;

		public override IResultSetsCommand GetResultSetsCommand(NHibernate.Engine.ISessionImplementor session) => new BasicResultSetsCommand(session);

		public override bool SupportsNullEnlistment => false;

		public override bool HasDelayedDistributedTransactionCompletion => true;
	}
}
