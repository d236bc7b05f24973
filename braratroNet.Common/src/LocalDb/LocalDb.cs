// LocalDbInstanceHelper is a stand-in for SQL Server LocalDB's instance tools, which are not on these machines.
using System;
using System.Data.Common;
using braratroNet.Common.Domain.DAL;

namespace braratroBiz.LocalDb
{
	/// <summary>
	/// Connection string of a SQL Server LocalDB instance, e.g. Data Source=(localdb)\midaRex.
	/// </summary>
	public class LocalDbConnectionStringHelper : IConnectionStringHelper
	{
		public LocalDbConnectionStringHelper(string connectionString)
		{
			ConnectionString = connectionString;
		}

		public string ConnectionString { get; }

		public string GetInstanceName()
		{
			var dataSource = (string) new DbConnectionStringBuilder { ConnectionString = ConnectionString }["Data Source"];
			return dataSource.Substring(dataSource.IndexOf('\\') + 1);
		}
	}

	/// <summary>
	/// Stand-in for the SQL Server LocalDB instance tools: LocalDB is not installed on these machines,
	/// so every call reports that.
	/// </summary>
	public static class LocalDbInstanceHelper
	{
		public static void RestartInstance(string instanceName, bool raiseExceptionIfInstanceNotExists)
		{
			throw new NotSupportedException($"SQL Server LocalDB is not installed on this machine; instance '{instanceName}' cannot be restarted.");
		}
	}
}
