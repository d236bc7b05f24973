namespace braratroNet.Common.Domain.DAL
{
	/// <summary>
	/// The database vendor's pieces: how its database is created and backed up, and its connection
	/// string.
	/// </summary>
	public interface IVendorSpecificFactory
	{
		DbInitializer GetDbInitializer();

		IConnectionStringHelper GetConnectionStringHelper();
	}

	public interface IConnectionStringHelper
	{
		string ConnectionString { get; }
	}

	public abstract class DbInitializer
	{
		/// <summary>
		/// Writes a backup of the database into the directory and returns the backup file's path.
		/// </summary>
		public abstract string BackupDatabase(string directory);

		/// <summary>
		/// Deletes the database; the next start creates it anew.
		/// </summary>
		public virtual void DropDatabase()
		{
			throw new System.NotSupportedException(GetType().Name + " cannot drop its database.");
		}
	}
}
