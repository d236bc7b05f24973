/*
 * Stores point-of-sale orders across seven LiteDB files in one directory and picks each order's
 * file from the first byte of its Guid. A shared revision counter is advanced on every add and
 * update. Queries and single-order writes go through CallSafe or RunSafe under the shared read
 * lock. Backup, backup-and-delete and encryption switching take the write lock, close the files,
 * copy or move them, and reopen them through IntializeDataBase. Initialize must run before any
 * query, because databases stays null until then.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Quarimex.Pos.Domain.BO;
using Quarimex.Pos.Domain.Dal;
using braratroNet.Common;
using braratroNet.Common.Domain.DAL;
using braratroNet.Common.Hibernate.Exceptions;
using braratroNet.Common.Hibernate.Helpers;
using braratroNet.Common.Logging;
using LiteDB;
using NHibernate;
using NHibernate.Util;

namespace Quarimex.Pos.Dal.Hibernate
{
    class LiteDbOrderRepository:
        IOrderRepository
    {
        
        /// <summary>
        /// Folder holding the live files "0.litedb" to "6.litedb".
        /// </summary>
        private readonly string dataBaseDir;
        /// <summary>
        /// Prefix only: a timestamp or "_for_encryption" is appended to form the actual backup
        /// folder.
        /// </summary>
        private readonly string dataBaseDirBackup;
        /// <summary>
        /// Both the number of files and the modulus in GetCollection. Changing it maps existing ids
        /// to other files, so stored orders would no longer be found by id.
        /// </summary>
        private const int DatabasesCount = 7;
        /// <summary>
        /// Shifted left 20 bits in CreateConnectionString: 5 &lt;&lt; 20 = 5,242,880 bytes. This
        /// size applies only to unencrypted files.
        /// </summary>
        private const int InitialSizeMb = 5;

        /// <summary>
        /// Null before Initialize and after BackupAndDeleteDataBase; entry i is the file
        /// "i.litedb".
        /// </summary>
        private LiteDatabase[] databases;
        private static readonly ILog Log = BraratroBizLogManager.GetLogger(typeof(LiteDbOrderRepository));
        private string encryptionPassword;
        /// <summary>
        /// Last revision handed out; -1 until IntializeDataBase sets it to the stored maximum.
        /// </summary>
        private long revision = -1L;
        private const string CollectionName = "PosOrder";

        /// <summary>
        /// Static, so all instances share one lock: readers run together, and backup holds it
        /// alone. Recursive, so a holder of the write lock (an encryption switch) adds orders.
        /// </summary>
        private static readonly ReaderWriterLockSlim LockSlim = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        public LiteDbOrderRepository()
        {
            dataBaseDir = LiteDbHelper.GetDatabaseDirectory();
            dataBaseDirBackup = LiteDbHelper.GetDatabaseBackupDirectory();
        }

        /// <summary>
        /// A second call is skipped even if a different password is passed, so the first password
        /// stays in effect.
        /// </summary>
        public void Initialize(string password)
        {
            if (databases != null)
            {
                Log.Info("Databases already initialized, initialization will be skipped");
                return;
            }
            IntializeDataBase(password);
            Log.Info("Initializing finished successfully");
        }

        public void EnableEncryption(string newPassword)
        {
            if (newPassword == null)
            {
                throw new ArgumentNullException(nameof(newPassword));
            }
            EnableOrDisableEncryption(newPassword, true);
        }

        public void DisableEncryption(string oldPassword)
        {
            if (oldPassword == null)
            {
                throw new ArgumentNullException(nameof(oldPassword));
            }
            EnableOrDisableEncryption(oldPassword, false);
        }

        /// <summary>
        /// Leaves databases null, so Initialize must be called again before the repository is used.
        /// </summary>
        public void BackupAndDeleteDataBase()
        {
            var backupPath = $"{dataBaseDirBackup}_{DateTime.Now.ToString(CommonConstants.FileNameDateTimeFormat)}";
            LockSlim.EnterWriteLock();
            try
            {
                BackupAndDeleteDataBaseInternal(backupPath);
            }
            finally
            {
                LockSlim.ExitWriteLock();
            }
        }

        private void BackupAndDeleteDataBaseInternal(string path)
        {
            // The files are closed before LiteDbHelper copies and deletes them.
            databases.ForEach(d => d.Dispose());
            // Closed files are opened again by the next Initialize.
            databases = null;
            
            // With no data folder there is nothing to copy, but the array has already been
            // cleared.
            if (!Directory.Exists(dataBaseDir))
            {
                return;
            }
            
            Log.Warn("Backuping and deleting data...");
            LiteDbHelper.BackupDatabase(path);
            LiteDbHelper.DeleteDatabase();
        }

        /// <summary>
        /// Unlike BackupAndDeleteDataBase, this reopens the files in finally with the remembered
        /// password, so the repository is usable again whether or not the copy threw.
        /// </summary>
        public string BackupDatabase()
        {
            string backupPath = $"{dataBaseDirBackup}_{DateTime.Now.ToString(CommonConstants.FileNameDateTimeFormat)}";

            LockSlim.EnterWriteLock();
            try
            {
                Dispose();
                Log.Warn("Backuping  data... LiteDB is disposed.");
                LiteDbHelper.BackupDatabase(backupPath);
            }
            catch (Exception ex)
            {
                Log.ErrorFormat("Error has occured while backuping liteDB: {0}", ex.Message);
                throw;
            }
            finally
            {
                // Reopening happens before the write lock is released, so no reader ever sees
                // closed databases.
                IntializeDataBase(encryptionPassword);
                LockSlim.ExitWriteLock();
            }

            return backupPath;
        }

        /// <summary>
        /// If the folder exists, it replaces the live folder with the folder's .litedb files and
        /// then deletes it. A missing folder makes this a no-op.
        /// </summary>
        private void RestoreDatabaseIfErrorOccur(string backupDirectory)
        {
            if (!Directory.Exists(backupDirectory))
            {
                return;
            }
            Log.Warn("Backup found, try restore data...");

            if (Directory.Exists(dataBaseDir))
            {
                Directory.Delete(dataBaseDir, true);
            }

            Directory.CreateDirectory(dataBaseDir);
            var files = Directory.GetFiles(backupDirectory);
            foreach (var file in files)
            {
                // Only database files are copied back; any other file in the backup folder is
                // ignored.
                if (Path.GetExtension(file) != ".litedb")
                {
                    continue;
                }
                var fileName = Path.GetFileName(file);
                File.Copy(Path.Combine(backupDirectory, fileName), Path.Combine(dataBaseDir, fileName));
            }
            Directory.Delete(backupDirectory, true);
        }

        /// <summary>
        /// password is the new password when enabling and the old one when disabling. The old files
        /// are opened with the current setting, their orders are read into memory, and the files
        /// are moved aside. Empty files are then opened with the other setting and filled again.
        /// </summary>
        private void EnableOrDisableEncryption(string password, bool enable)
        {
            var tempPath = $"{dataBaseDirBackup}_for_encryption";
            Log.InfoFormat("{0} encryption for LiteDb...", enable ? "Enabling" : "Disabling");

            // The files are swapped under the write lock, as in BackupDatabase.
            LockSlim.EnterWriteLock();
            try
            {
                // Files still open are closed first: they are opened in exclusive mode.
                Dispose();
                // A temp folder left by an interrupted switch still holds the previous files, so
                // they are put back before reading.
                RestoreDatabaseIfErrorOccur(tempPath);

                // Enabling reads the current files without a password; disabling reads them with
                // the old one.
                IntializeDataBase( enable? null: password);
                var existingOrders = databases
                    .SelectMany(db => db.GetCollection<PosOrder>().FindAll())
                    .ToList();
                Log.InfoFormat("Found {0} existing orders", existingOrders.Count);

                // Also sets databases to null; the next line opens fresh empty files.
                BackupAndDeleteDataBaseInternal(tempPath);

                IntializeDataBase( enable? password: null);
                // Add takes the read lock while this thread holds the write lock, which the
                // recursion policy allows. The new files are empty, so re-added orders get
                // revisions starting at 1.
                existingOrders.ForEach(o => Add(o));

                // Deleted only after every order is re-added; if the process stops earlier, the
                // next switch restores from this folder.
                Directory.Delete(tempPath, true);
            }
            finally
            {
                LockSlim.ExitWriteLock();
            }

            Log.InfoFormat("Encryption {0} successfully", enable ? "enabled" : "disabled");
        }
        
        /// <summary>
        /// Remembers the password so BackupDatabase can reopen the files the same way. Any failure
        /// is logged and the process exits with code 0.
        /// </summary>
        private void IntializeDataBase(string password)
        {
            try
            {
                Log.InfoFormat("Start initializing with EncryptionEnabled={0}...", password != null);
                encryptionPassword = password;

                if (!Directory.Exists(dataBaseDir))
                {
                    Directory.CreateDirectory(dataBaseDir);
                }
                // Example: i = 3 opens "3.litedb" in dataBaseDir.
                databases = Enumerable.Range(0, DatabasesCount).Select(i =>
                {
                    var database = new LiteDatabase(CreateConnectionString(dataBaseDir, i, password));
                    database.GetCollection<PosOrder>(CollectionName).EnsureIndex(o => o.Id);
                    database.GetCollection<PosOrder>(CollectionName).EnsureIndex(o => o.Revision);
                    database.GetCollection<PosOrder>(CollectionName).EnsureIndex(o => o.Number);
                    database.GetCollection<PosOrder>(CollectionName).EnsureIndex(o => o.OpenTime);
                    return database;
                }).ToArray();
                revision = GetMaxRevision();
            }
            catch (Exception e)
            {
                Log.ErrorFormat("Initializing database has been failed with error: {0}", e.Message);
                Environment.Exit(0);
            }
        }

        public ICollection<PosOrder> GetExpiredOrders(TimeSpan expirationPeriod)
        {
            return CallSafe(() =>
            {
                // Example: with a period of 2 hours at 12:00, orders opened at or before 10:00 are
                // returned.
                var minExpirationDate = SystemTime.NowOffset.Add(-expirationPeriod);
                return databases.SelectMany(db => db.GetCollection<PosOrder>(CollectionName).Find(o => o.OpenTime <= minExpirationDate)).ToList();
            });
        }

        public ICollection<PosOrder> GetAll()
        {
            return CallSafe(() =>
            {
                return databases.SelectMany(db => db.GetCollection<PosOrder>(CollectionName).FindAll()).ToList();
            });
        }

        public PosOrder Add(PosOrder posOrder)
        {
            return CallSafe(() =>
            {
                // The revision is set before the insert, so the stored copy carries it.
                posOrder.Revision = GetNewRevision();
                GetCollection(posOrder.Id).Insert(posOrder);
                return posOrder;
            });
        }

        public void Remove(PosOrder posOrder)
        {
            RunSafe(() =>
            {
                GetCollection(posOrder.Id).Delete(posOrder.Id);
            });
        }

        public PosOrder Update(PosOrder posOrder)
        {
            return CallSafe(() =>
            {
                // Updates also get a new revision, so GetNotSentToMainEntities picks up changed
                // orders again.
                posOrder.Revision = GetNewRevision();
                GetCollection(posOrder.Id).Update(posOrder.Id, posOrder);
                return posOrder;
            });
        }

        public PosOrder GetById(Guid id)
        {
            return CallSafe(() =>
            {
                var posOrder = GetCollection(id).FindById(id);
                if (posOrder == null)
                {
                    // TryGetById returns null in this case instead of throwing.
                    throw new DataAccessException(Util.GetMessage("Order with id {0} not found", id), Util.GetMessage("Order with id {0} not found", id));
                }
                return posOrder;
            });
        }

        public PosOrder TryGetById(Guid orderId)
        {
            return CallSafe(() =>
            {
                return GetCollection(orderId).FindById(orderId);
            });
        }

        public IEnumerable<PosOrder> GetByGuestId(Guid guestId)
        {
            return CallSafe(() =>
            {
                // Matches from all seven files are merged, highest revision first.
                return databases.SelectMany(db => db.GetCollection<PosOrder>(CollectionName).Find(x => x.GuestId == guestId)).OrderByDescending(x => x.Revision).ToList();
            });
        }

        public PosOrder TryGetLastByNumber(int orderNumber)
        {
            return CallSafe(() =>
            {
                // Among matches, the one with the highest revision wins; null when there are none.
                return databases.SelectMany(db => db.GetCollection<PosOrder>(CollectionName).Find(x => x.Number == orderNumber)).Where(x => x != null)
                    .OrderByDescending(x => x.Revision)
                    .ToList()
                    .FirstOrDefault();
            });
        }

        public long GetLastRevision()
        {
            return revision;
        }

        /// <summary>
        /// Each file yields its highest revision, or 0 when empty, so a fresh database gives 0 and
        /// the first Add returns 1.
        /// </summary>
        private long GetMaxRevision()
        {
            return databases.Max(db => db.GetCollection<PosOrder>(CollectionName).Query().OrderByDescending(o => o.Revision).Select(o => o.Revision).FirstOrDefault());
        }

        /// <summary>
        /// Pages through closed orders that have a guest or certificate, ordered by (Revision, Id),
        /// resuming after lastKnownId. Whole collections are loaded and filtered in memory.
        /// </summary>
        public IList<PosOrder> GetNotSentToMainEntities(ISession session,
            long revision,
            int lastModifiedHash,
            Guid? lastKnownId,
            int? count)
        {
            return CallSafe(() =>
            {
                // Orders at exactly the given revision are skipped until lastKnownId is reached.
                // If lastKnownId is null or absent, every order at that revision is skipped.
                var query = databases.SelectMany(db => db.GetCollection<PosOrder>(CollectionName)
                        .FindAll()
                        .ToList()
                        .Where(o=>o.Revision >= revision && ( o.GuestId != null || o.CertificateId!= null) && o.CloseTime != null )
                        .ToArray()
                )
                    .OrderBy(o => o.Revision)
                    .ThenBy(o => o.Id)
                    .SkipWhile(o => o.Revision == revision && o.Id != lastKnownId);
                if (count != null)
                {
                    // One extra row is taken so that dropping lastKnownId below still leaves count
                    // rows.
                    query = query.Take(count.Value + 1);
                }

                var list = query.ToList();
                // Example: rows (10,A),(10,B),(10,C),(11,D), revision 10, lastKnownId B, count 2.
                // SkipWhile drops A and Take(3) gives B,C,D. B is first, so C,D is returned.
                if (list.Any() && list.First().Id == lastKnownId)
                {
                    list = list.Skip(1).ToList();
                }
                else if( count != null )
                {
                    list = list.Take(count.Value).ToList();
                }
                
                return list;   
            });
        }

        /// <summary>
        /// Closes each file but leaves the array set. Methods in this class reopen through
        /// IntializeDataBase, which replaces the array.
        /// </summary>
        public void Dispose()
        {
            if (databases != null)
            {
                foreach (var db in databases)
                {
                    db.Dispose();
                }
            }
        }

        /// <summary>
        /// Drops the order collection in every open file and skips files that lack it. Does nothing
        /// before Initialize.
        /// </summary>
        public void Clean()
        {
            if (databases != null)
            {
                foreach (var db in databases)
                {
                    if (db.CollectionExists(CollectionName))
                    {
                        db.DropCollection(CollectionName);
                    }
                }
            }
        }
        
        private long GetNewRevision()
        {
            Log.Debug($"GetNewRevision current: {revision}.");
            // Interlocked keeps values distinct when several writers run together under the shared
            // read lock. Example: 41 becomes 42 and 42 is returned.
            return Interlocked.Increment(ref revision);
        }

        private ILiteCollection<PosOrder> GetCollection(Guid orderId)
        {
            // The byte ranges 0 to 255, so all seven files receive orders. Example: first byte 10
            // gives 10 % 7 = 3, so the order goes to "3.litedb".
            var b = orderId.ToByteArray()[0];
            return databases[b % DatabasesCount].GetCollection<PosOrder>(CollectionName);
        }

        /// <summary>
        /// A null password gives an unencrypted file with the preset initial size; otherwise the
        /// initial size is 0 and the password is passed to LiteDB.
        /// </summary>
        private static ConnectionString CreateConnectionString(string databaseDir, int fileNum, string password)
        {
            return new ConnectionString
            {
                Filename = Path.Combine(databaseDir, fileNum + ".litedb"),
                InitialSize = password == null ? InitialSizeMb << 20 : 0,
                Connection = ConnectionType.Direct,
                Password = password
            };
        }

        /// <summary>
        /// Many callers hold the read lock together, but each waits while backup or an encryption
        /// switch holds the write lock.
        /// </summary>
        private TResult CallSafe<TResult>(Func<TResult> func)
        {
            LockSlim.EnterReadLock();
            try
            {
                return func();
            }
            finally
            {
                LockSlim.ExitReadLock();
            }
        }

        /// <summary>
        /// Reuses CallSafe for actions; the returned 0 is discarded.
        /// </summary>
        private void RunSafe(Action action)
        {
            CallSafe(() =>
            {
                action();
                return 0;
            });
        }
    }
}
