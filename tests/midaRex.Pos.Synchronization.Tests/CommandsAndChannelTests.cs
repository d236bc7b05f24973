using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using braratroNet.Common;
using braratroNet.Common.Logging.Sentry;
using log4net.Appender;
using log4net.Layout;
using midaRex.Pos.Synchronization.Clients;
using midaRex.Pos.Synchronization.Services;
using Quarimex.Pos.Domain;
using Quarimex.Server.Contracts;
using Quarimex.Server.Contracts.Data.Synchronize;
using Quarimex.Server.Contracts.Data.Synchronize.Guests;
using Quarimex.Server.Contracts.Data.Synchronize.PosToMain;
using Quarimex.Server.Contracts.Data.Synchronize.ServerCommands;
using Quarimex.Server.Contracts.Data.Synchronize.ServerCommands.Parameters;
using Quarimex.Server.Contracts.Data.Synchronize.Settings;
using Quarimex.Server.Contracts.Versioning;
using RabbitMqClient;
using Xunit;

namespace midaRex.Pos.Synchronization.Tests
{
	[Collection("main")]
	public class CommandsAndChannelTests
	{
		readonly MainServerFixture main;

		public CommandsAndChannelTests(MainServerFixture main)
		{
			this.main = main;
		}

		static UniformSynchronizeRequest SyncRequest() => new UniformSynchronizeRequest(new BatchedSynchronizeRequest(), new SynchronizeSettingsRequest());

		static ServerCommandsRequest CommandsRequest(PosServerState state) => new ServerCommandsRequest(GlobalContractsVersion.V1, state.PosId, null,
			state.SessionId, state.MachineName, state.AssemblyVersion, null, null, state.KnownCommandsRevision);

		static CommandsProcessor Processor() => new CommandsProcessor(null, new SentryLogger(), null, null, null);

		class Container : ISyncClientContainer
		{
			public IQuarimexApiClient Client;
			public IQuarimexApiClient GetApiAsyncClient() => Client;
		}

		[Fact]
		public void RabbitMqIsUsedElseHttpOnlyWhenPermitted()
		{
			var state = main.NewState();
			using (var mq = new RabbitMqConnectionContainer(MainServerFixture.MqUri))
			{
				var client = main.Client(state, mq);
				Assert.True(client.Synchronize(SyncRequest()).IsLastBatch);
				Assert.EndsWith("-mq.json", main.Received("UniformMethod").Last());
				mq.InitCustomMqConnection(new Uri("amqp://guest:guest@127.0.0.1:1/"));
				Assert.True(client.Synchronize(SyncRequest()).IsLastBatch);
				Assert.EndsWith("-http.json", main.Received("UniformMethod").Last());
				state.IsHttpSyncPermitted = false;
				Assert.Throws<RabbitMqConnectionException>(() => client.Synchronize(SyncRequest()));
				Assert.False(state.IsRabbitMqAvailable);
			}
		}

		[Fact]
		public void MaintenanceAndFailureOnMainThrow()
		{
			var state = main.NewState();
			using (var mq = new RabbitMqConnectionContainer(MainServerFixture.MqUri))
			{
				var client = main.Client(state, mq);
				File.WriteAllText(Path.Combine(main.Dir, "maintenance"), "");
				try
				{
					Assert.Equal("MaintenanceOnServerException", Assert.ThrowsAny<ApplicationException>(() => client.Synchronize(SyncRequest())).GetType().Name);
					Assert.True(state.MaintenanceOnMain);
				}
				finally
				{
					File.Delete(Path.Combine(main.Dir, "maintenance"));
				}
				File.WriteAllText(Path.Combine(main.Dir, "commands.json"), "not json");
				Assert.Throws<ProcessRequestOnMainException>(() => client.GetServerCommands(CommandsRequest(state)));
			}
		}

		[Fact]
		public void FetchedCommandsAreProcessed()
		{
			// The reset answers an error (no database here); the commands after it still run.
			main.SetCommands(
				new ServerCommand { Type = "ResetExchangeRevisions", Revision = 6 },
				new ServerCommand { Type = "StopSynchronization", Revision = 7 },
				new ServerCommand { Type = "PosSettings", Revision = 8, CommandParameters = new PosSettingsParameters { OfflineThreshold = 12 } },
				new ServerCommand { Type = "NoSuchCommand", Revision = 9 });
			var state = main.NewState();
			var threshold = PosSettingsManager.OfflineThreshold;
			using (var mq = new RabbitMqConnectionContainer(MainServerFixture.MqUri))
			try
			{
				var commands = main.Client(state, mq).GetServerCommands(CommandsRequest(state)).Commands;
				Assert.Equal(ResponseStatus.Failed, Processor().ProcessServerCommands(commands, state).Status);
				Assert.False(state.IsSynchronizationEnabled);
				Assert.Equal(12, PosSettingsManager.OfflineThreshold);
				Assert.Equal(8, state.KnownCommandsRevision);
			}
			finally
			{
				PosSettingsManager.OfflineThreshold = threshold;
			}
		}

		[Fact]
		public void LogsAreUploadedAndFailedCommandsAnswerErrors()
		{
			var logDir = Path.Combine(main.Dir, "logs");
			var appender = new FileAppender { File = Path.Combine(logDir, "midaRex-full.log"), Layout = new PatternLayout("%message%newline") };
			appender.ActivateOptions();
			log4net.Config.BasicConfigurator.Configure(appender);
			log4net.LogManager.GetLogger(GetType()).Info("logged line");
			var state = main.NewState();
			var parameters = new UploadLogsParameters { DateStart = DateTime.Today, DateEnd = DateTime.Today, MaxSizeMb = 1, UploadPath = main.Url("files/logs"), HttpHeaders = new Dictionary<string, string>() };
			var upload = new[] { new ServerCommand { Type = "UploadLogs", CommandParameters = parameters } };

			var response = Processor().ProcessServerCommands(upload, state);
			Assert.Equal(main.Url("files/logs/midaRex-full.log.zip"), Assert.Single(response.UploadedLogs.Paths));
			Assert.True(File.Exists(Path.Combine(main.Dir, "files", "logs", "midaRex-full.log.zip")));
			parameters.MaxSizeMb = 0;
			Assert.Equal(ResponseStatus.Failed, Processor().ProcessServerCommands(upload, state).Status);

			// The installer served by main is MainServer.exe, which carries no signature and is not run.
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MainServer.exe"), Path.Combine(main.Dir, "files", "installer.exe"));
			var update = new ServerCommand { Type = "UpdateVersion", CommandParameters = new UpdateVersionParameters { InstallerDownloadLink = main.Url("files/installer.exe") } };
			Assert.StartsWith("Installer has no valid signature", Processor().ProcessServerCommands(new[] { update }, state).ErrorText);
		}

		[Fact]
		public void PushedCommandsAreAnsweredByTheListener()
		{
			var state = main.NewState();
			var listenerType = typeof(CommandsProcessor).Assembly.GetType("midaRex.Pos.Synchronization.Listener.PosServerCommandsListener");
			using (var mq = new RabbitMqConnectionContainer(MainServerFixture.MqUri))
			using (var hoster = new RabbitMqListenerHoster(new[] { (AbstractRabbitMqListener)Activator.CreateInstance(listenerType, mq, state, Processor()) }))
			{
				hoster.StartAll();
				Func<ServerCommand, string> push = command =>
				{
					var file = Path.Combine(main.Dir, "push.json");
					File.WriteAllText(file, new ServerCommandsResponse { Commands = new[] { command } }.ToJson());
					var process = MainServerFixture.Run("push", MainServerFixture.MqUri.ToString(), state.SessionId.ToString(), file);
					var output = process.StandardOutput.ReadToEnd();
					Assert.True(process.WaitForExit(60000));
					return process.ExitCode + " " + output;
				};
				Assert.StartsWith("0 ", push(new ServerCommand { Type = "StopSynchronization" }));
				Assert.False(state.IsSynchronizationEnabled);
				// Parameters of the wrong type make the command fail; the listener answers with the error.
				Assert.StartsWith("1 ", push(new ServerCommand { Type = "UploadLogs", CommandParameters = new PosSettingsParameters() }));
				// A new session (as RecreatePosId starts) is answered on its own queue.
				state.Init(new Version(state.AssemblyVersion), Guid.NewGuid(), state.SessionId, state.BizDomainToSync, state.BizPortToSync, state.IsHttpSyncPermitted);
				Assert.StartsWith("0 ", push(new ServerCommand { Type = "StopSynchronization" }));
			}
		}

		[Fact]
		public void FinishedUpdateIsReportedOnce()
		{
			var state = main.NewState();
			using (var mq = new RabbitMqConnectionContainer(MainServerFixture.MqUri))
			{
				var service = new ServerCommandsService(new Container { Client = main.Client(state, mq) }, state, null, null);
				var before = main.Received("UpdateResponse").Length;
				File.WriteAllText(CommonConstants.UpdateVersionResponseQueueFileName, $"mainserver.update.responses {state.PosId}");
				service.SendUpdateResponseIfNeeded();
				service.SendUpdateResponseIfNeeded();
				Assert.False(File.Exists(CommonConstants.UpdateVersionResponseQueueFileName));
				for (var i = 0; i < 100 && main.Received("UpdateResponse").Length == before; i++)
					Thread.Sleep(100);
				Thread.Sleep(300);
				Assert.Equal(before + 1, main.Received("UpdateResponse").Length);
			}
		}
	}
}
