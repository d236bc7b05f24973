/*
 * A base fixture that xUnit builds anew for each test. It creates a temp folder holding the SQLite
 * file and the LiteDB root, then the vendor factory and session manager on them. Run and Call wrap
 * work in a transaction. Dispose closes the order repository and the session factory, then deletes
 * the folder. The assembly attribute turns off parallel runs, since the LiteDB root is a static
 * setting shared by all tests.
 */
using System;
using System.IO;
using braratroNet.Common.Hibernate.Helpers;
using NHibernate;
using Quarimex.Pos.Dal.Hibernate.Sqlite;
using Quarimex.Pos.Domain;
using Quarimex.Pos.Domain.BO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quarimex.Pos.Dal.Hibernate.Tests
{
	/// <summary>
	/// A fresh SQLite file and LiteDB folder per test, with the repositories set on them.
	/// </summary>
	public abstract class PosDb : IDisposable
	{
		protected readonly string Folder = Path.Combine(Path.GetTempPath(), "posdb_" + Guid.NewGuid().ToString("N"));
		protected readonly SqliteVendorSpecificFactory Vendor;
		protected readonly PosHibernateSessionManager SessionManager;

		protected PosDb()
		{
			Directory.CreateDirectory(Folder);
			// Points the static LiteDB root at this test's folder, which is why tests must not run
			// in parallel.
			LiteDbHelper.RootDirectory = Path.Combine(Folder, "LiteDb");
			Vendor = new SqliteVendorSpecificFactory("Data Source=" + Path.Combine(Folder, "pos.db"));
			SessionManager = new PosHibernateSessionManager(Vendor);
		}

		protected void Run(Action<ISession> action) => SessionManager.RunTransacted(action);

		protected T Call<T>(Func<ISession, T> func) => SessionManager.CallTransacted(func);

		public void Dispose()
		{
			// Both are closed first; the folder is deleted last.
			Repositories.Order.Dispose();
			SessionManager.SessionFactory.Dispose();
			Directory.Delete(Folder, true);
		}
	}
}
