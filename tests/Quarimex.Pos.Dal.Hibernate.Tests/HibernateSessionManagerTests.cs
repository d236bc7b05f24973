/*
 * Checks that a new SQLite database holds one DBVersion row and that work which throws inside a
 * transaction is rolled back. It also checks that a second session manager on the same vendor
 * reads the kept row and that a backup file is written.
 */
using System;
using System.IO;
using System.Linq;
using braratroNet.Common.Domain.BO.DB;
using Quarimex.Pos.Domain;
using Xunit;

namespace Quarimex.Pos.Dal.Hibernate.Tests
{
	public class HibernateSessionManagerTests : PosDb
	{
		[Fact]
		public void NewDatabaseGetsItsDBVersionAndWorkRollsBackWhenItThrows()
		{
			var kept = Call(s => Repositories.DBVersion.GetAll(s)).Single();
			Assert.Throws<InvalidOperationException>(() => Run(s =>
			{
				Repositories.DBVersion.Add(s, new DBVersion { Id = Guid.NewGuid() });
				// The flush sends the insert to the database before the throw, so the test shows
				// that rollback undoes rows already written.
				s.Flush();
				throw new InvalidOperationException();
			}));

			Assert.Equal(kept.Id, Call(s => Repositories.DBVersion.GetAll(s)).Single().Id);
			var restarted = new PosHibernateSessionManager(Vendor);
			Assert.Equal(kept.Id, restarted.CallTransacted(s => s.Get<DBVersion>(kept.Id)).Id);
			Assert.True(File.Exists(Vendor.GetDbInitializer().BackupDatabase(Path.Combine(Folder, "backup"))));
		}
	}
}
