/*
 * Exercises the LiteDB order repository on the fixture's folder. It covers lookups on an empty
 * store, revisions that grow with every write, paging of unsent orders, encryption switches and
 * backups. Add stores an order with a number, an optional guest and id, an open time daysAgo
 * before now and, if closed, a fixed close time.
 */
using System;
using System.IO;
using System.Linq;
using braratroNet.Common;
using braratroNet.Common.Hibernate.Exceptions;
using braratroNet.Common.Hibernate.Helpers;
using Quarimex.Pos.Domain;
using Quarimex.Pos.Domain.BO;
using Quarimex.Pos.Domain.Dal;
using Xunit;

namespace Quarimex.Pos.Dal.Hibernate.Tests
{
	public class LiteDbOrderRepositoryTests : PosDb
	{
		private static readonly DateTimeOffset Opened = new DateTimeOffset(2026, 3, 1, 10, 0, 0, TimeSpan.FromHours(3));
		/// <summary>
		/// Read from Repositories on each use, so every call goes to the current repository.
		/// </summary>
		private IOrderRepository orders => Repositories.Order;

		private PosOrder Add(int number, Guid? guestId = null, bool closed = true, int daysAgo = 0, Guid? id = null) => orders.Add(new PosOrder
		{
			Id = id ?? Guid.NewGuid(), Number = number, GuestId = guestId, OpenTime = SystemTime.NowOffset.AddDays(-daysAgo),
			CloseTime = closed ? Opened : (DateTimeOffset?)null
		});

		[Fact]
		public void EmptyStoreFindsNothing()
		{
			// An empty store reports revision 0.
			Assert.Equal(0, orders.GetLastRevision());
			Assert.Empty(orders.GetAll());
			Assert.Null(orders.TryGetById(Guid.NewGuid()));
			Assert.Null(orders.TryGetLastByNumber(1));
			// GetById throws where TryGetById returns null.
			Assert.Throws<DataAccessException>(() => orders.GetById(Guid.NewGuid()));
			Assert.Empty(orders.GetNotSentToMainEntities(null, 0, 0, null, 10));
		}

		[Fact]
		public void OrdersAreStoredWithGrowingRevisionsAndFoundAgain()
		{
			var guestId = Guid.NewGuid();
			// Both in the same file (first byte 0), where the later change of number 7 is found.
			var first = Add(7, guestId, daysAgo: 40, id: new Guid("00000000-0000-0000-0000-000000000001"));
			var second = Add(7, guestId, id: new Guid("00000000-0000-0000-0000-000000000002"));
			// Two orders share number 7; the one added later is found.
			Assert.Equal(second.Id, orders.TryGetLastByNumber(7).Id);
			first.Sum = 12.5m;
			// The update gives first a new revision, which makes it the last change of number 7.
			orders.Update(first);

			// Two adds take revisions 1 and 2, and the update takes 3.
			Assert.Equal((1L, 2L, 3L), (second.Revision - 1, second.Revision, orders.GetLastRevision()));
			Assert.Equal(12.5m, orders.GetById(first.Id).Sum);
			Assert.Equal(new[] { first.Id, second.Id }, orders.GetByGuestId(guestId).Select(o => o.Id));
			Assert.Equal(first.Id, orders.TryGetLastByNumber(7).Id);
			// Only first, opened 40 days ago, is older than 30 days.
			Assert.Equal(new[] { first.Id }, orders.GetExpiredOrders(TimeSpan.FromDays(30)).Select(o => o.Id));

			orders.Remove(second);
			Assert.Null(orders.TryGetById(second.Id));
			orders.Dispose();
			var reopened = new PosRepositoryFactory().Order;
			// A repository opened anew on the same files still reports revision 3, so removing an
			// order did not lower it.
			Assert.Equal(3, reopened.GetLastRevision());
			reopened.Clean();
			Assert.Empty(reopened.GetAll());
			reopened.Dispose();
		}

		[Fact]
		public void NotSentOrdersArePagedByRevisionAfterTheLastKnownOne()
		{
			var a = Add(1, Guid.NewGuid());
			Add(2, closed: false);
			Add(3);
			var b = Add(4, Guid.NewGuid());
			var c = Add(5, Guid.NewGuid());

			// Order 2 (still open) and order 3 (no guest) are skipped; a page size of 2 returns a
			// and b.
			Assert.Equal(new[] { a.Id, b.Id }, orders.GetNotSentToMainEntities(null, 0, 0, null, 2).Select(o => o.Id));
			// Paging resumes after b's revision and id, leaving only c.
			Assert.Equal(new[] { c.Id }, orders.GetNotSentToMainEntities(null, b.Revision, 0, b.Id, 2).Select(o => o.Id));
		}

		[Fact]
		public void EncryptionAndBackupsKeepTheOrders()
		{
			// Encryption is switched on open files.
			var order = Add(1);
			orders.EnableEncryption("secret");
			Assert.Equal(order.Id, orders.GetAll().Single().Id);
			orders.DisableEncryption("secret");
			Assert.Equal(order.Id, orders.GetAll().Single().Id);

			var backup = orders.BackupDatabase();
			// The backup folder is expected to hold seven database files, each with a
			// one-character name.
			Assert.Equal(7, Directory.GetFiles(backup, "?.litedb").Length);
			// The store still works after a backup.
			Assert.Equal(order.Id, orders.GetById(order.Id).Id);

			orders.BackupAndDeleteDataBase();
			// BackupAndDeleteDataBase removes the database folder and leaves exactly one backup
			// folder whose name is the backup directory plus an underscore suffix.
			Assert.False(Directory.Exists(LiteDbHelper.GetDatabaseDirectory()));
			Assert.Single(Directory.GetDirectories(LiteDbHelper.RootDirectory), d => d.StartsWith(LiteDbHelper.GetDatabaseBackupDirectory() + "_"));
			// Initialize sets up an empty store again.
			orders.Initialize(null);
			Assert.Empty(orders.GetAll());
		}
	}
}
