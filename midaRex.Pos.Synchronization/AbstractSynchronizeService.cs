/*
 * Runs one synchronization pass for a point-of-sale host under a process-wide lock and sends the
 * outcome to hooks that subclasses supply. Synchronize first asks IsSynchronizationEnabled; if
 * that is false it reports a SyncDisabledException and returns without taking the lock. Otherwise
 * it calls SynchronizeInternal, then either OnSynchronizationSuccess or, on any exception,
 * logging, SaveFailToDB and OnSynchronizationError. Finally it calls AfterSynchronization, which
 * may wipe the database or end the process. Flags on PosServerState decide both whether a pass
 * runs and whether the process exits afterwards.
 */
using System;
using Quarimex.Pos.Domain;
using Quarimex.Pos.Host;
using midaRex.Pos.Synchronization.Clients;
using midaRex.Pos.Synchronization.Processor;
using braratroNet.Common.Domain.DAL;
using braratroNet.Common.Hibernate.DAL;
using braratroNet.Common.Logging;
using NHibernate;

namespace midaRex.Pos.Synchronization
{
    public abstract class AbstractSynchronizeService
    {
        /// <summary>
        /// Static, so one lock object is shared by every instance of every subclass: two services
        /// never synchronize at the same time, and a second caller blocks until the first pass,
        /// including AfterSynchronization, finishes.
        /// </summary>
        private static readonly object lockObj = new object();
        public static readonly int LastModifiedHashMain = 1;
        /// <summary>
        /// Read once when the type is initialized, so later changes to
        /// ReadWriteEntitiesInterceptor.LastModifiedHash are not seen here.
        /// </summary>
        protected static readonly int LastModifiedHashPos = ReadWriteEntitiesInterceptor.LastModifiedHash;

        protected AbstractSynchronizeService(HibernateSessionManager sessionManager, IImportProcessor importProcessor, ISyncClientContainer syncClientContainer,
            PosServerState posServerState, IVendorSpecificFactory vendorSpecificFactory)
        {
            ImportProcessor = importProcessor;
            SessionManager = sessionManager;
            SyncClientContainer = syncClientContainer;
            PosServerState = posServerState;
            this.VendorSpecificFactory = vendorSpecificFactory;
        }

        protected PosServerState PosServerState { get; private set; }
        protected IVendorSpecificFactory VendorSpecificFactory { get; private set; }
        protected IImportProcessor ImportProcessor { get; set; }

        protected HibernateSessionManager SessionManager { get; set; }
        protected ISyncClientContainer SyncClientContainer { get; private set; }

        protected abstract ILog Log { get; }

        public void Synchronize(bool needRecreateDb = false)
        {
            // The disabled check runs before the lock, so a disabled service neither waits for a
            // running pass nor calls SaveFailToDB or AfterSynchronization.
            if (!IsSynchronizationEnabled())
            {
                var message = $"{GetSyncDescription()} synchronization with biz server is disabled for pos";
                Log.Warn(message);
                OnSynchronizationError(new SyncDisabledException(message));
                return;
            }

            Log.Debug($"Trying to acquire lock token for {GetSyncDescription()} synchronization...");
            lock (lockObj)
            {
                Log.Debug($"Got lock token for {GetSyncDescription()} synchronization.");
                try
                {
                    SynchronizeInternal(needRecreateDb);
                    OnSynchronizationSuccess();
                }
                catch (Exception ex)
                {
                    // A maintenance window on the main server is logged at info level and not
                    // stored as a failure, but OnSynchronizationError is still called below.
                    if (ex is MaintenanceOnServerException)
                    {
                        Log.Info("Maintenance window on Main server: postpone offline period...");
                    }
                    else
                    {
                        Log.Error($"{GetSyncDescription()} synchronization failed.", ex);
                        SessionManager.RunTransacted(session => SaveFailToDB(session, ex));
                    }

                    OnSynchronizationError(ex);
                }

                // AfterSynchronization runs whether the pass succeeded or failed, and its own
                // exceptions go to OnSynchronizationError instead of leaving Synchronize.
                try
                {
                    AfterSynchronization(needRecreateDb);
                }
                catch (Exception e)
                {
                    OnSynchronizationError(e);
                }
            }

            Log.Debug($"Released lock token for {GetSyncDescription()} synchronization.");
        }

        protected abstract void SynchronizeInternal(bool needRecreateDb = false);
        protected abstract string GetSyncDescription();
        protected abstract void OnSynchronizationError(Exception exception);
        protected abstract void OnSynchronizationSuccess();
        protected abstract void SaveFailToDB(ISession session, Exception exception);

        protected virtual bool IsSynchronizationEnabled()
        {
            return PosServerState.IsSynchronizationEnabled;
        }

        /// <summary>
        /// Both branches end the process with exit code 0 while the lock is still held, so the
        /// release message in Synchronize is not logged. Recreation takes precedence: with
        /// needRecreateDb true the database is cleaned and the encryption flag is not checked.
        /// </summary>
        protected virtual void AfterSynchronization(bool needRecreateDb = false)
        {
            if (needRecreateDb)
            {
                Log.Warn("Database recreation was requested, performing");
                DbCleaner.CleanDb(VendorSpecificFactory.GetDbInitializer());
                System.Environment.Exit(0);
            }
            else if (PosServerState.DatabaseEncryptionChanged)
            {
                Log.Warn("Encryption settings changed.");
                System.Environment.Exit(0);
            }
        }

        /// <summary>
        /// This is only a type test, so exceptions derived from ProcessRequestOnMainException also
        /// match.
        /// </summary>
        protected bool IsProblemProcessingRequest(Exception exception)
        {
            return exception is ProcessRequestOnMainException;
        }

        private class SyncDisabledException : System.ApplicationException
        {
            public SyncDisabledException(string message) : base(message)
            {
            }
        }
    }
}
