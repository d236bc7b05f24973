/*
 * Polls Main for server commands and reports back on completed updates. A shared in-memory
 * PosServerState is both the source of each request and the place where results are recorded.
 * ProcessServerCommands builds a request from that state and hands the returned commands to
 * CommandsProcessor. It then copies the response's session, sync permission, domain and port into
 * the state and into the stored PosSettings singleton. SendUpdateResponseIfNeeded drains a
 * single-entry queue file. Both methods log exceptions and swallow them, so callers never see a
 * failure.
 */
using System;
using System.IO;
using Quarimex.Pos.Domain;
using Quarimex.Pos.Domain.BO;
using Quarimex.Server.Contracts.Data.Synchronize.PosToMain;
using Quarimex.Server.Contracts.Data.Synchronize.ServerCommands;
using Quarimex.Server.Contracts.Versioning;
using midaRex.Pos.Synchronization.Clients;
using braratroNet.Common;
using braratroNet.Common.Domain.DAL;
using braratroNet.Common.Hibernate;
using braratroNet.Common.Logging;

namespace midaRex.Pos.Synchronization.Services
{
	public sealed class ServerCommandsService
	{
		private readonly ISessionManager sessionManager;
		private readonly CommandsProcessor commandsProcessor;
	    private readonly ISyncClientContainer syncClientContainer;
	    private readonly PosServerState posServerState;

		public ServerCommandsService(ISyncClientContainer syncClientContainer, PosServerState posServerState, ISessionManager sessionManager, CommandsProcessor commandsProcessor)
		{
			this.sessionManager = sessionManager;
			this.commandsProcessor = commandsProcessor;
		    this.syncClientContainer = syncClientContainer;
		    this.posServerState = posServerState;
		}

        public void ProcessServerCommands()
        {
			try
            {
                var apiClient = syncClientContainer.GetApiAsyncClient();
                // A null client means no POS settings are configured. The method returns without
                // recording either a success or an error exchange.
                if (apiClient == null)
                {
                    Log.Error("Can't request commands from Main, because POS settings are not specified.");
                    return;
                }
		        var requestData = CreateSyncRequest(posServerState);
		        var response = apiClient.GetServerCommands(requestData);
		        // Commands are processed before any state changes. If processing throws, the catch
		        // records an error, and the previous session and sync settings stay as they were.
		        commandsProcessor.ProcessServerCommands(response.Commands, posServerState);

		        posServerState.GetCommandsExchangeInfo.ApplySuccessExchange(DateTime.Now);
                posServerState.IsLastVersion = response.IsLastVersion;
                // The session id just sent becomes the confirmed one, so the next request built by
                // CreateSyncRequest reports it as LastConfirmedSessionId.
                posServerState.LastConfirmedSessionId = requestData.SessionId;
		        posServerState.IsHttpSyncPermitted = response.IsHttpSyncPermitted;
		        posServerState.BizDomainToSync = response.BizDomainToSync;
                posServerState.BizPortToSync = response.BizPortToSync;

                sessionManager.RunTransacted(session =>
                {
                    var posSettings = session.GetSingleton<PosSettings>();
				    // Comparing before assigning lets the database update be skipped when Main
				    // returned the same session id, domain, port and permission that are already
				    // stored.
				    var boWasChanged = !posSettings.LastConfirmedSessionId.Equals(requestData.SessionId) || posSettings.BizDomainToSync != response.BizDomainToSync || posSettings.BizPortToSync != response.BizPortToSync || posSettings.IsHttpSyncPermitted != response.IsHttpSyncPermitted;

                    posSettings.LastConfirmedSessionId = requestData.SessionId;
                    posSettings.BizDomainToSync = response.BizDomainToSync;
                    posSettings.BizPortToSync = response.BizPortToSync;
                    posSettings.IsHttpSyncPermitted = response.IsHttpSyncPermitted;

                    if (boWasChanged)
                    {
                        Repositories.PosSettings.Update(session, posSettings);
                    }
                });
			}
			catch (Exception exc)
			{
			    // Also reached if the settings transaction fails after the in-memory state was
			    // updated. In that case one call applies both a success and an error exchange.
			    posServerState.GetCommandsExchangeInfo.ApplyErrorExchange(DateTime.Now, SyncUtils.GetErrorMessage(exc));
                Log.Error("Can't get commands from Main.", exc);
			}
        }

        public void SendUpdateResponseIfNeeded()
        {
            try
            {
                // The existence of the file signals that a response is pending. With no file,
                // there is nothing to send.
                if (!File.Exists(CommonConstants.UpdateVersionResponseQueueFileName))
                {
                    return;
                }

                var apiClient = syncClientContainer.GetApiAsyncClient();
                if (apiClient == null)
                {
                    Log.Error("Can't request commands from Main, because POS settings are not specified.");
                    return;
                }

                var updatedFile = File.ReadAllText(CommonConstants.UpdateVersionResponseQueueFileName);
                // Expects at least two space-separated parts, with a Guid second. Shorter text or
                // an invalid Guid throws and is caught below.
                var parts = updatedFile.Split(' ');
                apiClient.SendCommandsResponse(CommandsResponse.Create(), parts[0], Guid.Parse(parts[1]));

                // The file is deleted only after the send succeeds, so any failure above leaves it
                // in place for the next call to retry.
                File.Delete(CommonConstants.UpdateVersionResponseQueueFileName);
            }
            catch (Exception exc)
            {
                Log.Error("Can't get notify Main about successful update.", exc);
            }
        }

		/// <summary>
		/// Carries both exchange histories and the known commands revision, along with the POS
		/// identity and the current and last confirmed session ids.
		/// </summary>
		private static ServerCommandsRequest CreateSyncRequest(PosServerState posState)
        {
	        return new ServerCommandsRequest(EnumUtils.GetLast<GlobalContractsVersion>(), posState.PosId, posState.LastConfirmedSessionId, posState.SessionId, posState.MachineName, posState.AssemblyVersion, ConvertExchangeInfoToDto(posState.SyncExchangeInfo), ConvertExchangeInfoToDto(posState.GetCommandsExchangeInfo), posState.KnownCommandsRevision);
		}

        private static PosExchangeInfo ConvertExchangeInfoToDto(ExchangeWithMainInfo exchangeWithMainInfo)
        {
	        return new PosExchangeInfo(exchangeWithMainInfo.LastExchangeTime, exchangeWithMainInfo.LastSuccessExchangeTime, exchangeWithMainInfo.LastErrorExchangeTime, exchangeWithMainInfo.LastErrorExchangeMessage);
        }

        private static readonly ILog Log = BraratroBizLogManager.GetLogger(typeof(ServerCommandsService));
    }
}
