using braratroNet.Common.Domain.DAL;
using braratroNet.Common.Logging;

namespace braratroNet.Common.DBManagement
{
	public interface IIndexDefragmentationWorker
	{
		void Run(ISessionManager sessionManager);
	}

	/// <summary>
	/// Rebuilds the database's indexes with the vendor's statement (Sql, e.g. REINDEX on SQLite).
	/// </summary>
	public class IndexDefragmentationWorker : IIndexDefragmentationWorker
	{
		private static readonly ILog Log = BraratroBizLogManager.GetLogger(typeof(IndexDefragmentationWorker));

		public string Sql { get; set; }

		public void Run(ISessionManager sessionManager)
		{
			Log.Info("Index defragmentation started.");
			sessionManager.RunTransacted(session => session.CreateSQLQuery(Sql).ExecuteUpdate());
			Log.Info("Index defragmentation finished.");
		}
	}
}
