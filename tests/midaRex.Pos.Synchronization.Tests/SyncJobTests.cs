using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using braratroNet.Common;
using braratroNet.Common.Domain.BO.DB;
using braratroNet.Common.Hibernate;
using braratroNet.Common.Logging.Sentry;
using midaRex.Pos.Synchronization.Clients;
using midaRex.Pos.Synchronization.Jobs;
using midaRex.Pos.Synchronization.Processor;
using midaRex.Pos.Synchronization.Services;
using Quarimex.Pos.Dal.Hibernate;
using Quarimex.Pos.Dal.Hibernate.Sqlite;
using Quarimex.Pos.Domain;
using Quarimex.Pos.Domain.BO;
using Quarimex.Pos.Domain.BO.ExchangeState;
using Quarimex.Pos.Domain.BO.Transaction;
using Quarimex.Server.Contracts.Data.Synchronize;
using BatchKnownEntitiesInfo = Quarimex.Server.Contracts.Data.Synchronize.Guests.BatchKnownEntitiesInfo;
using BatchedEntityType = Quarimex.Server.Contracts.Data.Synchronize.Guests.BatchedEntityType;
using BatchedSynchronizeResponse = Quarimex.Server.Contracts.Data.Synchronize.Guests.BatchedSynchronizeResponse;
using Contracts = Quarimex.Server.Contracts.Data.Synchronize.Guests;
using Main = Quarimex.Server.Contracts.Data.Synchronize.Settings;
using Bo = Quarimex.Pos.Domain.BO;
using Quarimex.Server.Contracts.Data.Synchronize.ServerCommands;
using Quarimex.Server.Contracts.Data.Synchronize.ServerCommands.Parameters;
using Quarimex.Server.Contracts.Data.Synchronize.Settings;
using RabbitMqClient;
using Xunit;

namespace midaRex.Pos.Synchronization.Tests
{
	/// <summary>
	/// The two jobs on a temp SQLite database, wired as the service wires them.
	/// </summary>
	[Collection("main")]
	public sealed class SyncJobTests : IDisposable
	{
		readonly MainServerFixture main;
		readonly string dbFile = Path.Combine(Path.GetTempPath(), $"pos-{Guid.NewGuid()}.db");
		readonly SqliteVendorSpecificFactory vendor;
		readonly PosHibernateSessionManager sessionManager;
		readonly RabbitMqConnectionContainer mq = new RabbitMqConnectionContainer(MainServerFixture.MqUri);
		readonly PosServerState state;
		readonly UniformSynchronizeService syncService;
		readonly Guest guest = new Guest { Id = Guid.NewGuid(), Name = "Ann", Phone = "+100", MainServerId = Guid.NewGuid() };
		readonly CloseOrderTransaction transaction;

		public SyncJobTests(MainServerFixture main)
		{
			this.main = main;
			vendor = new SqliteVendorSpecificFactory("Data Source=" + dbFile);
			sessionManager = new PosHibernateSessionManager(vendor);
			state = main.NewState();
			transaction = new CloseOrderTransaction(guest, Guid.NewGuid(), null, 100m, DateTimeOffset.Now);
			sessionManager.RunTransacted(session =>
			{
				Repositories.DBVersion.Remove(session, Repositories.DBVersion.GetAll(session).Single());
				Repositories.DBVersion.Add(session, new DBVersion { Id = state.PosId });
				Repositories.PosSettings.Add(session, main.Settings);
				Repositories.Guest.Add(session, guest);
				Repositories.Transaction.Add(session, transaction);
			});
			var container = new SyncClientContainer(sessionManager, mq, state);
			syncService = new UniformSynchronizeService(sessionManager, new UniformImportProcessor(sessionManager), container, state, vendor);
		}

		bool IsExported() => sessionManager.CallTransacted(s => Repositories.TransactionExchangeState.TryGetByTransaction(s, Repositories.Transaction.GetById(s, transaction.Id))?.IsExported ?? false);

		void AddBatch(string name, BatchedSynchronizeResponse entities, SynchronizeSettingsResponse settings)
		{
			Directory.CreateDirectory(Path.Combine(main.Dir, "sync"));
			File.WriteAllText(Path.Combine(main.Dir, "sync", name), new UniformSynchronizeResponse(entities, settings, true).ToJson());
		}

		[Fact]
		public void SynchronizeJobExportsTransactionsAndImportsWhatMainSends()
		{
			var bob = new Contracts.Guest { Id = Guid.NewGuid(), Name = "Bob", Phone = "+200" };
			var card = new Contracts.Card { Id = Guid.NewGuid(), GuestId = bob.Id, Track = "T1", Number = "N1" };
			var program = new Main.Program { Id = Guid.NewGuid(), ProgramType = Main.ProgramType.Bonus, WalletIds = new[] { Guid.NewGuid() } };
			var userWallet = new Contracts.UserWallet { Id = Guid.NewGuid(), GuestId = bob.Id, WalletId = program.WalletIds[0], Balance = 10 };
			var certificate = new Contracts.Certificate { Id = Guid.NewGuid(), Number = "C1", Status = Contracts.CertificateStatus.Blocked, BlockReason = "lost", GuestId = bob.Id, IsDeleted = true };
			AddBatch("0001.json", new BatchedSynchronizeResponse
				{
					Guests = new[] { bob }, Cards = new[] { card }, UserWallets = new[] { userWallet }, Certificates = new[] { certificate },
					KnownEntitiesInfo = new[] { new BatchKnownEntitiesInfo { EntityType = BatchedEntityType.Guests, KnownRevision = 5, EntityId = bob.Id } }
				},
				new SynchronizeSettingsResponse { MaxRevision = 3, Programs = new[] { program }, OrganizationSettings = new Main.OrganizationSettings { CultureName = "ru-RU", GuestsCheckinMode = Main.GuestsCheckinMode.Card } });

			new PosSynchronizeJob { SynchronizeService = syncService }.Execute(null).Wait();

			Assert.Null(state.SyncExchangeInfo.LastErrorExchangeMessage);
			Assert.Contains(transaction.Id.ToString(), File.ReadAllText(main.Received("UniformMethod").Last()));
			Assert.True(IsExported());
			sessionManager.RunTransacted(session =>
			{
				var guest = Repositories.Guest.TryGetByMainServerId(session, bob.Id);
				Assert.Equal("Bob", guest.Name);
				var settings = session.GetSingleton<Bo.OrganizationSettings>();
				Assert.Equal(("ru-RU", Bo.GuestsCheckinMode.Card), (settings.CultureName, settings.GuestsCheckinMode));
				Assert.Equal(guest.Id, Repositories.MagnetCard.TryGetGuestIdByTrack(session, "T1").GuestId);
				var wallet = session.Get<UserWallet>(userWallet.Id);
				Assert.Equal((guest.Id, 10m, Bo.ProgramType.Bonus), (wallet.GuestId, wallet.Balance, wallet.Wallet.Program.ProgramType));
				var stored = Repositories.Certificate.TryGetByNumber(session, "C1");
				Assert.Equal((true, true, "lost", guest.Id), (stored.IsDeleted, stored.IsBlocked, stored.BlockReason, stored.GuestId));
				Assert.Equal(5, Repositories.ExchangeState.GetOrCreateTwoWayExchangeState<GuestsExchangeState>(session).ImportedRevision);
				Assert.Equal(3, Repositories.ExchangeState.GetOrCreateExchangeState<SettingsExchangeState>(session).ImportedRevision);
			});

			userWallet.Balance = 25;
			card.IsDeleted = true;
			AddBatch("0002.json", new BatchedSynchronizeResponse { Cards = new[] { card }, UserWallets = new[] { userWallet } }, new SynchronizeSettingsResponse());
			syncService.Synchronize();
			sessionManager.RunTransacted(session =>
			{
				Assert.Null(Repositories.MagnetCard.TryGetGuestIdByTrack(session, "T1"));
				Assert.Equal(25m, session.Get<UserWallet>(userWallet.Id).Balance);
			});
		}

		[Fact]
		public void SynchronizationInMaintenanceOrDisabledExportsNothing()
		{
			File.WriteAllText(Path.Combine(main.Dir, "maintenance"), "");
			try
			{
				syncService.Synchronize();
			}
			finally
			{
				File.Delete(Path.Combine(main.Dir, "maintenance"));
			}
			Assert.True(state.MaintenanceOnMain);
			Assert.NotNull(state.SyncExchangeInfo.LastErrorExchangeTime);
			Assert.False(IsExported());

			state.IsSynchronizationEnabled = false;
			var sent = main.Received("UniformMethod").Length;
			syncService.Synchronize();
			Assert.Equal(sent, main.Received("UniformMethod").Length);
			Assert.Contains("disabled", state.SyncExchangeInfo.LastErrorExchangeMessage);
		}

		[Fact]
		public void CommandsJobProcessesCommandsAndSavesWhatMainSaid()
		{
			sessionManager.RunTransacted(session => Repositories.ExchangeState.GetOrCreateTwoWayExchangeState<GuestsExchangeState>(session).ImportedRevision = 5);
			main.SetCommands(
				new ServerCommand { Type = "RecreatePosId", Revision = 1 },
				new ServerCommand { Type = "ResetExchangeRevisions", Revision = 2, CommandParameters = new ResetExchangeStateParameters { ResetType = ResetExchangeStateType.ImportedRevision } });
			var oldPosId = state.PosId;
			var processor = new CommandsProcessor(sessionManager, new SentryLogger(), syncService, null, vendor);
			var service = new ServerCommandsService(new SyncClientContainer(sessionManager, mq, state), state, sessionManager, processor);

			new PosGetServerCommandsJob { ServerCommandsService = service }.Execute(null).Wait();

			Assert.NotNull(state.GetCommandsExchangeInfo.LastSuccessExchangeTime);
			Assert.NotEqual(oldPosId, state.PosId);
			sessionManager.RunTransacted(session =>
			{
				Assert.Equal(state.PosId, Repositories.DBVersion.GetAll(session).Single().Id);
				Assert.Equal(-1, Repositories.ExchangeState.GetOrCreateTwoWayExchangeState<GuestsExchangeState>(session).ImportedRevision);
				var settings = session.QueryOver<PosSettings>().SingleOrDefault();
				Assert.Equal(main.Port, settings.BizPortToSync);
				Assert.True(settings.IsHttpSyncPermitted);
			});
			var upload = new ServerCommand { Type = "UploadDatabase", CommandParameters = new UploadDatabaseParameters { UploadPath = main.Url("files/db"), HttpHeaders = new Dictionary<string, string>() } };
			var uploaded = Assert.Single(processor.ProcessServerCommands(new[] { upload }, state).UploadedDatabase.Paths);
			Assert.True(File.Exists(Path.Combine(main.Dir, "files", "db", uploaded.Split('/').Last())));
		}

		public void Dispose()
		{
			mq.Dispose();
			sessionManager.SessionFactory.Dispose();
			File.Delete(dbFile);
		}
	}
}
