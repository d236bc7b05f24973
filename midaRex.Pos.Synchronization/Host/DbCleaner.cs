using braratroNet.Common;
using braratroNet.Common.Domain.DAL;
using braratroNet.Common.Logging;
using Quarimex.Pos.Domain;

namespace Quarimex.Pos.Host
{
	/// <summary>
	/// Backs up and deletes the local database and the order store; the service is restarted
	/// afterwards and starts on new ones.
	/// </summary>
	public static class DbCleaner
	{
		private static readonly ILog Log = BraratroBizLogManager.GetLogger(typeof(DbCleaner));

		public static void CleanDb(DbInitializer dbInitializer)
		{
			Log.Warn("Database backup: " + dbInitializer.BackupDatabase(CommonConstants.GetAppDataLocation("midaRex")));
			dbInitializer.DropDatabase();
			Repositories.Order.BackupAndDeleteDataBase();
		}
	}
}
