/*
 * Exposes the POS configuration service over WCF. It saves POS settings, answers health pings,
 * forces a command fetch or a synchronization, and runs password-guarded LocalDB maintenance and
 * SQL login grants. UpdateSettings fills in defaults and compares the request with the stored
 * PosSettings singleton inside one transaction. That transaction returns a bit set of
 * UpdateSettingsStatus flags, and UpdateSettings then acts on each flag in a fixed order, from
 * refreshing the sync password through database cleanup to exiting the process. The maintenance
 * methods all pass CheckLoginPassword first and throw AuthenticationException when it fails.
 */
using System;
using System.Linq;
using System.Security.Authentication;
using System.ServiceModel;
using System.Text;
using System.Threading.Tasks;
using Quarimex.Pos.Contracts;
using Quarimex.Pos.Contracts.Data;
using Quarimex.Pos.Converters;
using Quarimex.Pos.Converters.Synchronization;
using Quarimex.Pos.Domain;
using Quarimex.Pos.Domain.BO;
using braratroBiz.LocalDb;
using braratroNet.Common;
using braratroNet.Common.Domain.DAL;
using braratroNet.Common.GenericClient;
using braratroNet.Common.Hibernate;
using braratroNet.Common.Hibernate.DAL;
using braratroNet.Common.Logging;
using braratroNet.Common.Logging.Sentry;
using braratroNet.Common.WcfCommon;
using midaRex.Pos.Synchronization.Clients;
using midaRex.Pos.Synchronization.Services;
using LoyaltyProgramEngine.Actions.Order;
using LoyaltyProgramEngine.Actions.Payment;
using LoyaltyProgramEngine.Infrastructure.Data;
using NHibernate;
using Spring.Context.Support;
using OfflineStatus = LoyaltyProgramEngine.Actions.Payment.OfflineStatus;

namespace Quarimex.Pos.Host
{
    /// <summary>
    /// One instance serves every call, and ConcurrencyMode.Multiple lets calls run in parallel, so
    /// UpdateSettings serializes itself with SyncObject.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [CallbackBehavior(UseSynchronizationContext = false)]
    public class QuarimexPosConfigurationController : BaseQuarimexController, IQuarimexPosConfigurationService
    {
        /// <summary>
        /// Static lock that lets only one UpdateSettings run its compare-and-save at a time, so two
        /// parallel requests cannot both compare against the same stored record.
        /// </summary>
        private static readonly object SyncObject = new object();
        private readonly QuarimexPosController posController;
        private readonly IOfflineStatusChecker offlineStatusChecker;
        private readonly IVendorSpecificFactory vendorSpecificFactory;
        private readonly SyncClientContainer syncClientContainer;
        /// <summary>
        /// Fallback protocol and port filled into a request that names an MQ host but leaves these
        /// out; see ApplyDefaultsIfNeed.
        /// </summary>
        private readonly string rabbitMqDefaultProtocol;
        /// <summary>
        /// Shared runtime state: supplies the Biz sync fields copied into every settings request,
        /// and the RabbitMQ, version and last-error values reported by Ping.
        /// </summary>
        private readonly PosServerState posServerState;
        private readonly int rabbitMqDefaultPort;
        private readonly SentryLogger sentryLogger;
        private readonly ServerCommandsService serverCommandsService;

        public QuarimexPosConfigurationController(HibernateSessionManager sessionManager,
            QuarimexPosController posController,
            IOfflineStatusChecker offlineStatusChecker,
            IVendorSpecificFactory vendorSpecificFactory, 
            SyncClientContainer syncClientContainer,
            string rabbitMqDefaultProtocol,
            int rabbitMqDefaultPort,
            PosServerState posServerState,
            SentryLogger sentryLogger,
            ServerCommandsService serverCommandsService)
            : base(sessionManager)
        {
            this.posController = posController;
            this.offlineStatusChecker = offlineStatusChecker;
            this.vendorSpecificFactory = vendorSpecificFactory;
            this.syncClientContainer = syncClientContainer;
            this.rabbitMqDefaultProtocol = rabbitMqDefaultProtocol;
            this.posServerState = posServerState;
            this.sentryLogger = sentryLogger;
            this.rabbitMqDefaultPort = rabbitMqDefaultPort;
            this.serverCommandsService = serverCommandsService;
        }

        /// <summary>
        /// A null argument throws ArgumentNullException before the try, so it is not wrapped. Any
        /// later failure, including one raised while acting on the flags, is logged and rethrown as
        /// FaultException&lt;Exception&gt;.
        /// </summary>
        public void UpdateSettings(QuarimexPosSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            // The caller's Biz domain, port and HTTP flag are overwritten with the server's
            // current values, so this call never sets them. A difference between server state and
            // the stored record still counts as an MQ change below.
            settings.BizDomainToSync = posServerState.BizDomainToSync;
            settings.BizPortToSync = posServerState.BizPortToSync;
            settings.IsHttpSyncPermitted = posServerState.IsHttpSyncPermitted;

            try
            {
                lock (SyncObject)
                {
                    // Defaults go in before the comparison, so a request that leaves out the MQ
                    // port or protocol compares equal to a record saved with those same defaults.
                    ApplyDefaultsIfNeed(settings, rabbitMqDefaultProtocol, rabbitMqDefaultPort);
                    // The whole compare-and-save runs in one transaction. Every side effect below
                    // happens after it returns and is keyed on one flag.
                    var updateSettingsStatus =
                        GetSessionManager().CallTransacted(session => UpdateSettingsInternal(session, settings));
                    if (updateSettingsStatus.HasFlag(UpdateSettingsStatus.RestaurateurPasswordUpdated))
                    {
                        syncClientContainer.UpdatePassword();
                    }
                    if (updateSettingsStatus.HasFlag(UpdateSettingsStatus.NewPosSettings))
                    {
                        Repositories.Order.Clean();
                    }
                    // ResetDatabase always arrives together with NeedRestart (4 | 32 = 36). The
                    // database is cleaned here, and the process exits at the NeedRestart check
                    // further down.
                    if (updateSettingsStatus.HasFlag(UpdateSettingsStatus.ResetDatabase))
                    {
                        var warningMessage =
                            string.Format(
                                "Login or hostname was changed (new hostname: {0}, new login: {1}). Recreating database requested from Front. Service restart will be needed to reinitialize database.",
                                settings.MainServerHost, settings.Login);
                        Log.Warn(warningMessage);
                        sentryLogger.WarnMessage(warningMessage);
                        DbCleaner.CleanDb(vendorSpecificFactory.GetDbInitializer());
                    }
                    if(updateSettingsStatus.HasFlag(UpdateSettingsStatus.MqSettingsChanged))
                    {
                        // The MQ password reaches the log only through Util.Mask.
                        Log.WarnFormat(
                            "MQ settings were changed (new mqProtocol:{0}, new mqHost: {1}, new mqPort:{2}, new mqLogin: {3}, new mqPassword: {4}. Service restart will be needed to reinitialize RabbitMQ connection.",
                            settings.MqProtocol,
                            settings.MqHost,
                            settings.MqPort,
                            settings.MqLogin,
                            Util.Mask(settings.MqPassword));
                    }
                    // Environment.Exit(0) ends the process while still holding the lock, so the
                    // command fetch below never runs when a restart is flagged. Example: an MQ
                    // change on an existing record yields MqSettingsChanged | NeedRestart |
                    // UpdateSucceeded = 16 | 32 | 2 = 50, which exits here.
                    if (updateSettingsStatus.HasFlag(UpdateSettingsStatus.NeedRestart))
                    {
                        Log.Warn("POS settings were changed so that restart is needed. Stopping service...");
                        Environment.Exit(0);
                    }
                    if (updateSettingsStatus.HasFlag(UpdateSettingsStatus.UpdateSucceeded))
                    {
                        // Command fetch and synchronization run on background tasks. The
                        // continuation calls ForceSynchronize whether the fetch task completed or
                        // faulted, and nothing is awaited, so their errors never reach the caller.
                        ForceGetCommands().ContinueWith(t =>
                        {
                            ForceSynchronize();
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("Update POS settings failed.", ex);
                throw new FaultException<Exception>(ex, new FaultReason(ex.Message), new FaultCode("UpdateSettings"));
            }
        }
        /// <summary>
        /// Offline status is read from the database inside a transaction and combined with the
        /// in-memory RabbitMQ, version and last-error values from PosServerState.
        /// </summary>
        public PingResult Ping()
        {
            return GetSessionManager().CallTransacted(session =>
            {
                OfflineStatus offlineStatus = offlineStatusChecker.GetOfflineStatus(session);
                return new PingResult(offlineStatus.IsOffline,
                                        offlineStatus.LastExchangeDate,
                                        offlineStatus.IsOfflineNotSupported,
                                        offlineStatus.NoExchangePeriod,
                                        offlineStatus.IsProblemProcessingRequest,
                                        posServerState.IsRabbitMqAvailable,
                                        posServerState.IsLastVersion,
                                        offlineStatus.IsPosSettingsAbsent,
                                        posServerState.SyncExchangeInfo.LastErrorExchangeMessage
                                        );
            });
        }


        /// <summary>
        /// Принудительно запрашивает команды обновления с сервера.
        /// </summary>
        public Task ForceGetCommands()
        {
            // Returns the running task so UpdateSettings can chain synchronization after the
            // command fetch.
            return Task.Factory.StartNew(() =>
                {
                    Log.Debug("Force get server commands requested.");
                    serverCommandsService.ProcessServerCommands();
                });
        }

        /// <summary>
        /// Принудительно синхронизирует данные. 
        /// </summary>
        public void ForceSynchronize()
        {
            // The task is not returned, so a failure in Synchronize does not reach the caller.
            Task.Factory.StartNew(() =>
                {
                    Log.Debug("Force synchronize requested.");
                    posController.Synchronize();
                });
        }

        public void RestartLocalDbInstance(string login, string password)
        {
            var checkResult = CheckLoginPassword(login, password);
            if (!checkResult.Success)
            {
                throw new AuthenticationException(checkResult.Message);
            }

            // The factory comes from the Spring context rather than the injected field. Its
            // connection-string helper is cast to LocalDbConnectionStringHelper, and any other
            // helper type makes the cast throw InvalidCastException.
            var contextVendorSpecificFactory = (IVendorSpecificFactory) ContextRegistry.GetContext().GetObject("vendorSpecificFactory");
            var instanceName = ((LocalDbConnectionStringHelper) contextVendorSpecificFactory.GetConnectionStringHelper()).GetInstanceName();
            LocalDbInstanceHelper.RestartInstance(instanceName, raiseExceptionIfInstanceNotExists: true);
        }

        public void BackupLocalDbInstance(string login, string password)
        {
            Log.InfoFormat("Database backup requested");

            var checkResult = CheckLoginPassword(login, password);
            if (!checkResult.Success)
            {
                throw new AuthenticationException(checkResult.Message);
            }

            vendorSpecificFactory.GetDbInitializer().BackupDatabase(CommonConstants.GetAppDataLocation("midaRex"));
        }

        /// <summary>
        /// Runs three statements, each in its own transaction, so one failing (for example because
        /// the login already exists) does not stop the next. Error messages collect in sb. Success
        /// is true only when the role assignment succeeds, and that step clears the earlier
        /// messages so the result then holds only the success line.
        /// </summary>
        public GrantAccessResult GrantAccess(string login, string password, string userName)
        {
            Log.InfoFormat("GrantAccess requested for userName {0}", userName);
            var checkResult = CheckLoginPassword(login, password);
            if (!checkResult.Success)
            {
                throw new AuthenticationException(checkResult.Message);
            }

            var sb = new StringBuilder();

            var success = false;
            try
            {
                GetSessionManager().RunTransacted(session =>
                    {
                        // The user name sits inside a bracketed identifier, so EscapeSqlIdentifier
                        // doubles any ] in it.
                        session
                            .CreateSQLQuery(string.Format("CREATE LOGIN [{0}] FROM WINDOWS", EscapeSqlIdentifier(userName)))
                            .ExecuteUpdate();
                    });
            }
            catch (Exception ex)
            {
                Log.Error("Exception occurred when creating login", ex);
                sb.AppendLine(ex.Message);
            }

            try
            {
                GetSessionManager().RunTransacted(session =>
                {
                    session
                        .CreateSQLQuery(string.Format("GRANT CONNECT TO [{0}]", EscapeSqlIdentifier(userName)))
                        .ExecuteUpdate();
                });
            }
            catch (Exception ex)
            {
                Log.Error("Exception occurred when granting connect", ex);
                sb.AppendLine(ex.Message);
            }

            try
            {
                GetSessionManager().RunTransacted(session =>
                {
                    // Here the name is an N'...' string literal passed to sp_addrolemember in the
                    // midaRexPOS database, so single quotes are doubled instead.
                    session
                        .CreateSQLQuery(
                            string.Format(
                                "USE midaRexPOS;\r\nEXEC sp_addrolemember N'db_owner', N'{0}'",
                                EscapeSqlLiteral(userName)))
                        .ExecuteUpdate();
                    var message = string.Format("GrantAccess successfully completed for userName {0}", userName);
                    success = true;
                    sb.Clear();
                    sb.AppendLine(message);
                    Log.Info(message);
                });
            }
            catch (Exception ex)
            {
                Log.Error("Exception occurred when giving role to the user", ex);
                sb.AppendLine(ex.Message);
            }

            return new GrantAccessResult(success, sb.ToString());
        }
        #region Help Methods

        /// <summary>
        /// Doubles ] for a bracket-quoted name, e.g. a]b becomes a]]b; null becomes an empty
        /// string.
        /// </summary>
        private static string EscapeSqlIdentifier(string value)
        {
            return (value ?? string.Empty).Replace("]", "]]");
        }

        /// <summary>
        /// Doubles single quotes for a quoted literal, e.g. a'b becomes a''b; null becomes an empty
        /// string.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// Either a changed login or a changed server host makes UpdateSettingsInternal return
        /// ResetDatabase | NeedRestart without writing anything.
        /// </summary>
        private static bool NeedResetDatabase(QuarimexPosSettings settings, PosSettings existingSettings)
        {
            return LoginChanged(settings, existingSettings) || HostChanged(settings, existingSettings);
        }

        private static bool HostChanged(QuarimexPosSettings settings, PosSettings existingSettings)
        {
            // With no stored host, a new host is never treated as a change.
            if (String.IsNullOrEmpty(existingSettings.MainServerHost))
            {
                return false;
            }

            // Only the Host parts of the two URIs are compared, so changes of scheme, port or path
            // alone do not trigger a reset. If either string is not an absolute URI, or the new
            // host is null, the constructor throws and the raw strings are compared ignoring case
            // instead.
            try
            {
                var existingUri = new Uri(existingSettings.MainServerHost);
                var uri = new Uri(settings.MainServerHost);

                return !String.Equals(existingUri.Host, uri.Host);
            }
            catch (Exception)
            {
                return !String.Equals(existingSettings.MainServerHost, settings.MainServerHost, StringComparison.OrdinalIgnoreCase);
            }
        }

        private static bool LoginChanged(QuarimexPosSettings settings, PosSettings existingSettings)
        {
            // An empty stored login counts as no change. Otherwise logins are compared ignoring
            // case, so a change of letter case alone does not reset the database.
            return !String.IsNullOrEmpty(existingSettings.Login)
                   && !String.Equals(existingSettings.Login, settings.Login, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Besides the MQ fields, this also covers the Biz sync domain, port and HTTP flag, so a
        /// change in those forces a restart too. Protocol, host and login ignore case, while
        /// password and Biz domain are compared exactly.
        /// </summary>
        private static bool MqSettingsChanged(QuarimexPosSettings settings, PosSettings existingSettings)
        {
            return
                !(String.Equals(existingSettings.MqProtocol, settings.MqProtocol, StringComparison.InvariantCultureIgnoreCase) &&
                String.Equals(existingSettings.MqHost, settings.MqHost, StringComparison.InvariantCultureIgnoreCase) &&
                existingSettings.MqPort == settings.MqPort &&
                String.Equals(existingSettings.MqLogin, settings.MqLogin, StringComparison.InvariantCultureIgnoreCase) &&
                String.Equals(existingSettings.MqPassword, settings.MqPassword) &&
               
                Equals(existingSettings.IsHttpSyncPermitted, settings.IsHttpSyncPermitted) &&
                String.Equals(settings.BizDomainToSync, existingSettings.BizDomainToSync) &&
                Equals(settings.BizPortToSync, existingSettings.BizPortToSync));
        }

        /// <summary>
        /// The login matches ignoring case. The password matches if it equals either the stored
        /// password or PasswordHelper's hash of it, so a caller may send either form. With no
        /// stored settings, every check fails; the returned message becomes the
        /// AuthenticationException text.
        /// </summary>
        private LoginPasswordCheckResult CheckLoginPassword(string login, string password)
        {
            return GetSessionManager().CallTransacted(session =>
            {
                var currentSettings = session.TryGetSingleton<PosSettings>();
                if (currentSettings == null)
                {
                    Log.Warn("PosSettings singleton is not initialized, authentication failed.");
                    return new LoginPasswordCheckResult(false, "PosSettings singleton is not initialized, authentication failed.");
                }

                if (!string.Equals(currentSettings.Login, login, StringComparison.OrdinalIgnoreCase))
                {
                    var warnMessage = string.Format("Incorrect login '{0}'. Actual login {1}.", login, currentSettings.Login);
                    Log.Warn(warnMessage);
                    return new LoginPasswordCheckResult(false, warnMessage);
                }

                if (!string.Equals(currentSettings.Password, password)
                    && !string.Equals(PasswordHelper.GetPasswordHash(currentSettings.Password), password))
                {
                    var warnMessage = string.Format("Wrong password {0}.", Util.Mask(password));
                    Log.Warn(warnMessage);
                    return new LoginPasswordCheckResult(false, warnMessage);
                }

                return new LoginPasswordCheckResult(true, null);
            });
        }

        /// <summary>
        /// Unlike MqSettingsChanged, this compares MQ host and login exactly. A case-only edit to
        /// them therefore counts as a difference here and is saved, without setting
        /// MqSettingsChanged or forcing a restart.
        /// </summary>
        private static bool AreSettingsEqual(PosSettings settings, QuarimexPosSettings settingsDto)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (settingsDto == null)
            {
                throw new ArgumentNullException("settingsDto");
            }

            return string.Equals(settings.Login, settingsDto.Login)
                   && string.Equals(settings.Password, settingsDto.Password)
                   && string.Equals(settings.MainServerHost, settingsDto.MainServerHost)
                   && string.Equals(settings.BizDomainToSync, settingsDto.BizDomainToSync)
                   && Equals(settings.IsHttpSyncPermitted, settingsDto.IsHttpSyncPermitted)
                   && Equals(settings.BizPortToSync, settingsDto.BizPortToSync)
                   && string.Equals(settings.MqProtocol, settingsDto.MqProtocol, StringComparison.InvariantCultureIgnoreCase)
                   && string.Equals(settings.MqHost, settingsDto.MqHost)
                   && settings.MqPort == settingsDto.MqPort
                   && string.Equals(settings.MqLogin, settingsDto.MqLogin)
                   && string.Equals(settings.MqPassword, settingsDto.MqPassword)
                   && settings.ClientProtocol == settingsDto.ClientProtocol.ToBo()
                   && settings.ClientTimeoutInSeconds.Equals(settingsDto.ClientTimeoutInSeconds)
                   && string.Equals(settings.Locale, settingsDto.Locale);
        }

        /// <summary>
        /// There are three outcomes. It returns SettingsAreActual alone when nothing differs, and
        /// ResetDatabase | NeedRestart before any write when the login or host changed. Otherwise
        /// it copies the request into the record, adds or updates it and flushes, returning
        /// UpdateSucceeded plus any of NewPosSettings, RestaurateurPasswordUpdated and
        /// MqSettingsChanged | NeedRestart.
        /// </summary>
        private static UpdateSettingsStatus UpdateSettingsInternal(ISession session, QuarimexPosSettings settings)
        {
            var existingSettings = session.TryGetSingleton<PosSettings>();
            var isNewSettings = existingSettings == null;
            var updateSettingsStatus = UpdateSettingsStatus.None;

            if (isNewSettings)
            {
                // A first save compares the request against this freshly constructed record, so
                // any field differing from its initial value sets the matching password or MQ
                // flags.
                existingSettings = new PosSettings();
                updateSettingsStatus |= UpdateSettingsStatus.NewPosSettings;
            }
            else
            {
                if (NeedResetDatabase(settings, existingSettings))
                {
                    return UpdateSettingsStatus.ResetDatabase | UpdateSettingsStatus.NeedRestart;
                }

                if (AreSettingsEqual(existingSettings, settings))
                {
                    return UpdateSettingsStatus.SettingsAreActual;
                }
            }

            if (existingSettings.Password != settings.Password)
            {
                updateSettingsStatus |= UpdateSettingsStatus.RestaurateurPasswordUpdated;
            }

            if (MqSettingsChanged(settings, existingSettings))
            {
                updateSettingsStatus |= UpdateSettingsStatus.MqSettingsChanged | UpdateSettingsStatus.NeedRestart;
            }

            //update settings
            UpdatePosSettings(settings, existingSettings);

            updateSettingsStatus |= UpdateSettingsStatus.UpdateSucceeded;

            if (isNewSettings)
            {
                Repositories.PosSettings.Add(session, existingSettings);
            }
            else
            {
                Repositories.PosSettings.Update(session, existingSettings);
            }

            // Flush writes the changes inside the transaction before the flags return to
            // UpdateSettings.
            session.Flush();

            return updateSettingsStatus;
        }

        /// <summary>
        /// Copies each listed field from the request, converting ClientProtocol with ToBo; fields
        /// not listed here, such as LastConfirmedSessionId, keep their stored values.
        /// </summary>
        private static void UpdatePosSettings(QuarimexPosSettings settings, PosSettings existingSettings)
        {
            existingSettings.Login = settings.Login;
            existingSettings.Password = settings.Password;
            existingSettings.MainServerHost = settings.MainServerHost;
            existingSettings.ClientProtocol = settings.ClientProtocol.ToBo();
            existingSettings.ClientTimeoutInSeconds = settings.ClientTimeoutInSeconds;
            existingSettings.Locale = settings.Locale;
            existingSettings.MqProtocol = settings.MqProtocol;
            existingSettings.MqHost = settings.MqHost;
            existingSettings.MqPort = settings.MqPort;
            existingSettings.MqLogin = settings.MqLogin;
            existingSettings.MqPassword = settings.MqPassword;
            existingSettings.BizDomainToSync = settings.BizDomainToSync;
            existingSettings.BizPortToSync = settings.BizPortToSync;
            existingSettings.IsHttpSyncPermitted = settings.IsHttpSyncPermitted;

            Log.DebugFormat("Updated pos settings: {0}", existingSettings);
        }

        /// <summary>
        /// Defaults apply only when an MQ host is given; with a blank host, port and protocol stay
        /// as sent. Example: host set, port null and protocol blank become rabbitMqDefaultPort and
        /// rabbitMqDefaultProtocol.
        /// </summary>
        private static void ApplyDefaultsIfNeed(QuarimexPosSettings posSettingsDto, string rabbitMqDefaultProtocol, int rabbitMqDefaultPort)
        {
            if (posSettingsDto.MqHost.IsNullOrWhiteSpace())
            {
                return;
            }

            if (!posSettingsDto.MqPort.HasValue)
            {
                posSettingsDto.MqPort = rabbitMqDefaultPort;
            }

            if (posSettingsDto.MqProtocol.IsNullOrWhiteSpace())
            {
                posSettingsDto.MqProtocol = rabbitMqDefaultProtocol;
            }
        }

        #endregion
        /// <summary>
        /// Result of CheckLoginPassword. Message is null on success and holds the reason otherwise.
        /// </summary>
        private class LoginPasswordCheckResult
        {
            public LoginPasswordCheckResult(bool success, string message)
            {
                Success = success;
                Message = message;
            }

            public bool Success { get; private set; }

            public string Message { get; private set; }
        }

        /// <summary>
        /// Each value is its own bit, from 1 to 64. Flags are combined with | and read with
        /// HasFlag, and UpdateSettings handles them in its own fixed order, not in bit order.
        /// </summary>
        [Flags]
        private enum UpdateSettingsStatus
        {
            None = 0,
            SettingsAreActual = 1 << 0,
            UpdateSucceeded = 1 << 1,
            ResetDatabase = 1 << 2,
            RestaurateurPasswordUpdated = 1 << 3,
            MqSettingsChanged = 1 << 4,
            NeedRestart = 1 << 5,
            NewPosSettings = 1 << 6
        }
    }
}
