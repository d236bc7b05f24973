/*
 * Carries out commands sent by the biz server to the point-of-sale host and builds the reply.
 * ProcessServerCommands walks the commands in order, parses each type string, dispatches to a
 * handler and advances the known command revision kept in PosServerState. Handlers change that
 * state, reset exchange revisions or local settings, upload logs or the database, configure the
 * Sentry logger, or start a database-recreating synchronization in the background. They can also
 * download and run an installer, either directly or through a troubleshooter pipe. Only handlers
 * that return a CommandsResponse shape the reply.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Quarimex.Pos.Domain;
using Quarimex.Pos.Domain.BO;
using Quarimex.Server.Contracts.Data.Synchronize.PosToMain;
using Quarimex.Server.Contracts.Data.Synchronize.ServerCommands;
using Quarimex.Server.Contracts.Data.Synchronize.ServerCommands.Parameters;
using braratroNet.Common;
using braratroNet.Common.Domain.DAL;
using braratroNet.Common.Hibernate;
using braratroNet.Common.Logging;
using braratroNet.Common.Logging.Sentry;
using NHibernate;

namespace midaRex.Pos.Synchronization.Services
{
    public class CommandsProcessor
    {
        private static readonly ILog Log = BraratroBizLogManager.GetLogger(typeof(CommandsProcessor));
        private readonly ISessionManager sessionManager;
        private readonly SentryLogger sentryLogger;
        private readonly UniformSynchronizeService synchronizeService;
        private readonly IVendorSpecificFactory vendorSpecificFactory;
        /// <summary>
        /// Pipe name handed to TroubleshooterCaller when a signed installer must be started by the
        /// troubleshooter.
        /// </summary>
        private readonly string troubleshooterPipeName;

        public CommandsProcessor(ISessionManager sessionManager, SentryLogger sentryLogger, UniformSynchronizeService synchronizeService, string troubleshooterPipeName, IVendorSpecificFactory vendorSpecificFactory)
        {
            this.sessionManager = sessionManager;
            this.sentryLogger = sentryLogger;
            this.synchronizeService = synchronizeService;
            this.troubleshooterPipeName = troubleshooterPipeName;
            this.vendorSpecificFactory = vendorSpecificFactory;
        }

        public CommandsResponse ProcessServerCommands(IEnumerable<ServerCommand> serverCommands, PosServerState posState)
        {
            // Stays null unless a handler returns a response; a later such handler overwrites an
            // earlier one, so the reply reflects only the last of them.
            CommandsResponse response = null;
            foreach (var command in serverCommands)
            {
                ServerCommandType commandType;
                // Enum.TryParse also accepts numeric strings, so a number outside the defined
                // values parses and reaches the default branch. Unparsable types are skipped by
                // continue before the revision update, so they do not advance
                // KnownCommandsRevision.
                if (!Enum.TryParse(command.Type, out commandType))
                {
                    Log.WarnFormat("Command with message=[{0}] and unknown command type [{1}] was received from biz server. Command was skipped.",
                        command.Message, command.Type);
                    continue;
                }

                switch (commandType)
                {
                    case ServerCommandType.StopSynchronization:
                        posState.IsSynchronizationEnabled = false;
                        Log.Warn($"Biz server disable synchronization with messsage [{command.Message}].");
                        break;
                    case ServerCommandType.RecreateDb:
                        var message = $"Biz server requested DB recreation with message '{command.Message}'.";
                        Log.Warn(message);
                        sentryLogger.WarnMessage(message);
                        // Started on a background task, so this loop does not wait for the
                        // synchronization and later commands are processed while it runs.
                        Task.Factory.StartNew(() => { synchronizeService.Synchronize(true); });
                        break;
                    case ServerCommandType.RecreatePosId:
                        ChangePosId(posState, command);
                        break;
                    case ServerCommandType.UploadLogs:
                        response = UploadLogs(posState, command);
                        break;
                    case ServerCommandType.ConfigureSentry:
                        ConfigureSentry(command);
                        break;
                    case ServerCommandType.UpdateVersion:
                        response = UpdateVersion(posState, command);
                        break;
                    case ServerCommandType.UploadDatabase:
                        response = UploadDatabase(command);
                        break;
                    case ServerCommandType.ResetExchangeRevisions:
                        response = ResetExchangeState(command);
                        break;
                    case ServerCommandType.PosSettings:
                        UseSettingsFromMain(command);
                        break;
                    default:
                        Log.Error($"Command with message [{command.Message}] and command type [{command.Type}] was received from biz server, but has no processor. Command was skipped.");
                        break;
                }

                // Keeps the highest revision seen: starting at 4, revisions 5, 3 and 7 leave it at
                // 5, 5 and then 7. Commands without a revision leave it unchanged.
                if (command.Revision != null && command.Revision > posState.KnownCommandsRevision)
                    posState.KnownCommandsRevision = command.Revision.Value;
            }

            return response ?? CommandsResponse.Create();
        }

        private void ChangePosId(PosServerState posState, ServerCommand command)
        {
            // Inside one transaction the single non-deleted DBVersion row is removed and added
            // again under a new Guid; Single throws if there is no such row or more than one.
            var newPosId = this.sessionManager.CallTransacted(session =>
            {
                var ver = Quarimex.Pos.Domain.Repositories.DBVersion.GetAll(session).Single(dbVer => !dbVer.IsDeleted);
                Quarimex.Pos.Domain.Repositories.DBVersion.Remove(session, ver);
                ver.Id = Guid.NewGuid();
                Quarimex.Pos.Domain.Repositories.DBVersion.Add(session, ver);
                return ver.Id;
            });
            // Re-initializes the state with the new id and passes every other current value
            // through unchanged; Version.Parse throws if AssemblyVersion is not a valid version
            // string.
            posState.Init(Version.Parse(posState.AssemblyVersion), newPosId, posState.SessionId,
                posState.BizDomainToSync, posState.BizPortToSync, posState.IsHttpSyncPermitted);
            Log.WarnFormat("Biz server requested PosId recreation with message {0}.", command.Message);
        }

        private static CommandsResponse UploadLogs(PosServerState posState, ServerCommand command)
        {
            var logUploader = new LogFilesUploadService();
            try
            {
                // The cast throws if the parameters are of another type. Only
                // LogFileUploadException is turned into an error response; anything else
                // propagates out of ProcessServerCommands.
                return CommandsResponse.Create(logUploader.Upload((UploadLogsParameters)command.CommandParameters));
            }
            catch (LogFilesUploadService.LogFileUploadException e)
            {
                return CommandsResponse.CreateError(e.Message);
            }
        }

        private CommandsResponse UploadDatabase(ServerCommand command)
        {
            var uploader = new DatabaseUploadService(vendorSpecificFactory.GetDbInitializer());
            try
            {
                // Same pattern as UploadLogs, using the database initializer from the
                // vendor-specific factory.
                return CommandsResponse.Create(uploader.Upload((UploadDatabaseParameters) command.CommandParameters));
            }
            catch (LogFilesUploadService.LogFileUploadException e)
            {
                return CommandsResponse.CreateError(e.Message);
            }
        }

        private CommandsResponse ResetExchangeState(ServerCommand command) {
            try
            {
                // Any exception here, including a failed cast of the parameters, becomes an error
                // response carrying its message.
                return sessionManager.CallTransacted(session =>
                {
                    var resetParameters = (ResetExchangeStateParameters)command.CommandParameters;
                    Log.WarnFormat("Biz server requested reset exchange state with parameters {0}", resetParameters.ResetType);

                    // Every exchange state is passed to Update, even when the flags select neither
                    // revision. ExportedRevision applies only to two-way states: with flags
                    // ExportedRevision and ImportedRevision, a two-way state gets both set to -1
                    // and any other state only its imported revision.
                    foreach (var exchangeState in Quarimex.Pos.Domain.Repositories.ExchangeState.GetAll(session))
                    {
                        if (CommandHasResetParameter(resetParameters, ResetExchangeStateType.ExportedRevision))
                        {
                            var twoWayExchangeState =
                                exchangeState as Quarimex.Pos.Domain.BO.ExchangeState.TwoWayExchangeState;
                            if (twoWayExchangeState != null)
                                twoWayExchangeState.ExportedRevision = -1;
                        }

                        if (CommandHasResetParameter(resetParameters, ResetExchangeStateType.ImportedRevision))
                            exchangeState.ImportedRevision = -1;

                        Quarimex.Pos.Domain.Repositories.ExchangeState.Update(session, exchangeState);
                    }

                    // Transaction revisions are reset once for all rows after the loop,
                    // independent of the per-state flags.
                    if (CommandHasResetParameter(resetParameters, ResetExchangeStateType.TransactionRevision)) {
                        Quarimex.Pos.Domain.Repositories.TransactionExchangeState.ResetAll(session);
                    }

                    return CommandsResponse.Create();
                });
            }
            catch (Exception e)
            {
                return CommandsResponse.CreateError(e.Message);
            }
        }

        private static void UseSettingsFromMain(ServerCommand command)
        {
            var posSettingsParameters = (PosSettingsParameters)command.CommandParameters;
            
            // A null parameter leaves the current setting untouched, and a value equal to the
            // current one is not written again, so only real changes reach PosSettingsManager.
            if (posSettingsParameters.GuestsBatchSize != null && PosSettingsManager.GuestsBatchSize != posSettingsParameters.GuestsBatchSize)
                PosSettingsManager.GuestsBatchSize = posSettingsParameters.GuestsBatchSize.Value;

            if (posSettingsParameters.OfflineThreshold != null && PosSettingsManager.OfflineThreshold != posSettingsParameters.OfflineThreshold)
                PosSettingsManager.OfflineThreshold = posSettingsParameters.OfflineThreshold.Value;

            if (posSettingsParameters.SentDataExpirationPeriod != null && PosSettingsManager.SentDataExpirationPeriod != posSettingsParameters.SentDataExpirationPeriod)
                PosSettingsManager.SentDataExpirationPeriod = posSettingsParameters.SentDataExpirationPeriod.Value;

            if (posSettingsParameters.SynchronizeTimeout != null && PosSettingsManager.SynchronizeTimeout != posSettingsParameters.SynchronizeTimeout)
                PosSettingsManager.SynchronizeTimeout = posSettingsParameters.SynchronizeTimeout.Value;

            if (posSettingsParameters.SynchronizeTtl != null && PosSettingsManager.SynchronizeTtl != posSettingsParameters.SynchronizeTtl)
                PosSettingsManager.SynchronizeTtl = posSettingsParameters.SynchronizeTtl.Value;
        }

        /// <summary>
        /// ResetType is a bit set, and the check is true when it shares a set bit with
        /// checkedParameter. For example, ImportedRevision combined with TransactionRevision,
        /// tested for ExportedRevision, gives false.
        /// </summary>
        private static bool CommandHasResetParameter(ResetExchangeStateParameters resetParameters, ResetExchangeStateType checkedParameter) =>
            (resetParameters.ResetType & checkedParameter) > 0;

        private CommandsResponse UpdateVersion(PosServerState posState, ServerCommand command)
        {
            // Refuses early when the host already reports the latest version, before anything is
            // deleted or downloaded.
            if (posState.IsLastVersion)
            {
                Log.Debug("Pos is already last version.");
                return CommandsResponse.CreateError("Pos is already last version.");
            }


            var parameters = (UpdateVersionParameters)command.CommandParameters;
            var folder = CommonConstants.GetAppDataLocation("midaRex");
            // The installer always lands at the same path under the application data folder, so a
            // leftover copy is deleted first. A failed delete or download ends the command with an
            // error response.
            var installerPath = Path.Combine(folder, "UpdateVersion.exe");
            if (File.Exists(installerPath))
            {
                try
                {
                    File.Delete(installerPath);
                }
                catch (Exception e)
                {
                    Log.Error(string.Format("Cannot delete file {0}", installerPath), e);
                    return CommandsResponse.CreateError("Failed to delete old installer file." + e);
                }
            }
            try
            {
                new WebClient().DownloadFile(new Uri(parameters.InstallerDownloadLink), installerPath);
            }
            catch (Exception e)
            {
                Log.Error(string.Format("Cannot donwload file from {0} to {1}", parameters.InstallerDownloadLink, installerPath), e);
                return CommandsResponse.CreateError("Failed to download installer file." + e);
            }

            if (!parameters.ResponseQueue.IsNullOrWhiteSpace())
            {
                // Written before the installer runs, holding the queue name and the PosId
                // separated by a space.
                File.WriteAllText(CommonConstants.UpdateVersionResponseQueueFileName, $"{parameters.ResponseQueue} {posState.PosId}");
            }

            if (parameters.InstallerSignature.IsNullOrEmpty())
            {
                //в случае, если installer не подписан 
                // it is run only when the file itself is signed (Authenticode) by a trusted publisher
                try
                {
                    // CreateFromSignedFile throws CryptographicException for a file without an
                    // Authenticode signature, which is caught below. Verify checks the signer's
                    // certificate chain and returns false when the chain does not build.
                    if (!new X509Certificate2(X509Certificate.CreateFromSignedFile(installerPath)).Verify())
                        return CommandsResponse.CreateError("Installer is not signed by a trusted publisher.");
                }
                catch (CryptographicException e)
                {
                    Log.Error(string.Format("Installer {0} has no valid signature", installerPath), e);
                    return CommandsResponse.CreateError("Installer has no valid signature: " + e.Message);
                }
                // Runs the installer synchronously and waits for it to finish; exit code 0 counts
                // as success, and any other code is returned in an error response.
                using (var process = parameters.CommandLineParameters != null ? Process.Start(installerPath, parameters.CommandLineParameters) : Process.Start(installerPath))
                {
                    process.WaitForExit();
                    if (process.ExitCode != 0)
                    {
                        return CommandsResponse.CreateError("Pos failed to update with code: " + process.ExitCode);
                    }
                }
                return CommandsResponse.Create();
            }
            else
            {   
                //Полученный installer имеет signature
                Log.Debug("PosInstaller has signature.");
                //делегируем запуск Troubleshooter-у
                try
                {
                    using (var caller = new TroubleshooterCaller(this.troubleshooterPipeName))
                    {
                        // Checks that the pipe peer responds before sending the run request. The
                        // troubleshooter receives the installer path, the signature and the
                        // command line, and any status other than Success becomes an error
                        // response.
                        if (!caller.IsAlive())
                            return CommandsResponse.CreateError("Troubleshooter is unavailable");
                        var status = caller.RunApplication(installerPath, parameters.InstallerSignature, parameters.CommandLineParameters);
                        if (status.ExecutionResult !=
                            RunApplicationResult.ExecuteApplicationResult.Success)
                            return CommandsResponse.CreateError("Troubleshooter failed running installer with status: " + status);
                        return CommandsResponse.Create();
                    }
                }
                catch (Exception e)
                {
                    Log.Error("Call to troubleshooter service failed.", e);
                    return CommandsResponse.CreateError("Call to troubleshooter service failed: " + e);
                }
            }
        }

        private void ConfigureSentry(ServerCommand command)
        {
            // The two singletons are read in separate transactions; if either is missing, the
            // matching Sentry tag is sent as an empty string.
            var organizationSettings = this.sessionManager.CallTransacted(s => s.TryGetSingleton<OrganizationSettings>());
            var settings = this.sessionManager.CallTransacted(s => s.TryGetSingleton<PosSettings>());

            var parameters = (ConfigureSentryParameters)command.CommandParameters;
            // Registers the token, one ignore filter per pair of message and stack regexes, and
            // tags keyed by ProductHeader, ClientCrmId and ClientOrganizationName.
            this.sentryLogger.Configure(
                parameters.Token,
                parameters.IgnoredErrorFilters.Select(
                    f => new SentryLogger.SentryErrorFilter(f.MessageFilterRegex, f.ExceptionStackFilterRegex)),
                new Dictionary<string, string>()
                {
                    [SentryLogger.ProductHeader] = "MidaRexPos",
                    [SentryLogger.ClientCrmId] = settings?.Login ?? string.Empty,
                    [SentryLogger.ClientOrganizationName] = organizationSettings?.Name ?? string.Empty
                });

            Log.Info("Sentry logger was configured.");
        }
    }
}
