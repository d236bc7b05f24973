using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Threading;
using braratroNet.Common;
using braratroNet.Common.Hibernate.Helpers;
using Quarimex.Pos.Contracts;
using Quarimex.Pos.Contracts.Data;
using Quarimex.Pos.Contracts.Data.Guests;
using midaRex.Pos.Synchronization.Tests;
using Quarimex.Pos.Dal.Hibernate;
using Quarimex.Pos.Domain.BO;
using Quarimex.Server.Contracts.Data.Synchronize;
using Entities = Quarimex.Server.Contracts.Data.Synchronize.Guests;
using MainSettings = Quarimex.Server.Contracts.Data.Synchronize.Settings;
using Xunit;

namespace Quarimex.Pos.Host.Tests
{
	/// <summary>
	/// One service set up as a user does: settings saved through UpdateSettings (its new RabbitMQ
	/// settings end the process, which is started again), then its data (organization, programs, a
	/// guest with a card and a bonus wallet, an inactive and a deleted certificate) synchronized
	/// from stubs/MainServer.
	/// </summary>
	public sealed class ConfiguredService : IDisposable
	{
		public readonly MainServerFixture Main = new MainServerFixture();
		public readonly PosServiceProcess Service = new PosServiceProcess(settings: new Dictionary<string, string> { ["SynchronizeInterval"] = "00:00:02" });

		public ConfiguredService()
		{
			var max = new Entities.Guest { Id = Guid.NewGuid(), Name = "Max", LastName = "Roe", Phone = "+79000000001" };
			var program = new MainSettings.Program { Id = Guid.NewGuid(), ProgramType = MainSettings.ProgramType.Bonus, WalletIds = new[] { Guid.NewGuid() } };
			Entities.Certificate Certificate(string number, bool isDeleted) => new Entities.Certificate
				{ Id = Guid.NewGuid(), Series = "S", Number = number, IssueDate = DateTimeOffset.Now, Nominal = 500, Balance = 500, LifeTimeDays = 365, IsDeleted = isDeleted };
			Directory.CreateDirectory(Path.Combine(Main.Dir, "sync"));
			File.WriteAllText(Path.Combine(Main.Dir, "sync", "0001.json"), new UniformSynchronizeResponse(
				new Entities.BatchedSynchronizeResponse
				{
					Guests = new[] { max },
					Cards = new[] { new Entities.Card { Id = Guid.NewGuid(), GuestId = max.Id, Track = "M100", Number = "M100" } },
					UserWallets = new[] { new Entities.UserWallet { Id = Guid.NewGuid(), GuestId = max.Id, WalletId = program.WalletIds[0], Balance = 150 } },
					Certificates = new[] { Certificate("CERT1", false), Certificate("CERT2", true) }
				},
				new MainSettings.SynchronizeSettingsResponse
				{
					OrganizationSettings = new MainSettings.OrganizationSettings { CultureName = "ru-RU", GuestsCheckinMode = MainSettings.GuestsCheckinMode.Card | MainSettings.GuestsCheckinMode.Phone },
					Programs = new[] { program }
				}, true).ToJson());
			Service.WaitFor("host ready");
			Assert.ThrowsAny<Exception>(() => Service.Client<IQuarimexPosConfigurationService>().UpdateSettings(ServiceTests.SettingsDto("pos", "secret", Main)));
			Service.Restart();
			Service.WaitFor("Sync job finished.");
		}

		public void Dispose()
		{
			Service.Dispose();
			Main.Dispose();
		}
	}

	public class ServiceTests : IClassFixture<ConfiguredService>
	{
		private readonly PosServiceProcess service;
		private readonly MainServerFixture main;

		public ServiceTests(ConfiguredService fixture)
		{
			service = fixture.Service;
			main = fixture.Main;
		}

		/// <summary>
		/// Given main, its address and the local broker; else an address where nothing answers.
		/// </summary>
		internal static QuarimexPosSettings SettingsDto(string login, string password, MainServerFixture main = null) => new QuarimexPosSettings
		{
			Login = login, Password = password, MainServerHost = main?.Url("") ?? "http://127.0.0.1:9/", ClientProtocol = Contracts.Data.ClientProtocol.Basic,
			MqHost = main == null ? null : "127.0.0.1", MqLogin = main == null ? null : "guest", MqPassword = main == null ? null : "guest"
		};

		[Fact]
		public void ConfigurationService_SavesSettingsPingsAndAdministersTheDatabase()
		{
			var client = service.Client<IQuarimexPosConfigurationService>();
			client.UpdateSettings(SettingsDto("pos", "secret2", main));
			service.Client<SyncClient.IQuarimexPosConfigurationService>().ForceGetCommands();
			client.ForceSynchronize();
			Assert.True(SpinWait.SpinUntil(() => Regex.Matches(service.Log, "Force (get server commands|synchronize) requested").Count == 4, 30000), service.Log);
			var ping = client.Ping();
			Assert.False(ping.IsPosSettingsAbsent);
			Assert.False(ping.IsOffline);

			Assert.ThrowsAny<FaultException>(() => client.BackupLocalDbInstance("pos", "secret"));
			var backups = Directory.GetFiles(CommonConstants.GetAppDataLocation("midaRex"), "pos_*.db").Length;
			client.BackupLocalDbInstance("POS", "secret2");
			Assert.Equal(backups + 1, Directory.GetFiles(CommonConstants.GetAppDataLocation("midaRex"), "pos_*.db").Length);
			var grant = client.GrantAccess("pos", "secret2", "clerk");
			Assert.False(grant.Success);
			Assert.NotEmpty(grant.Message);
			Assert.ThrowsAny<FaultException>(() => client.RestartLocalDbInstance("pos", "secret2"));
		}

		[Fact]
		public void GuestsService_RegistersFindsBindsCardsWalletsCertificatesFaceIdAndReferrer()
		{
			var client = service.Client<IQuarimexGuestsService>();
			client.RegisterGuest(new RegisterGuestRequest { Name = "Ann", Surname = "Lee", PhoneNumber = "8 912 345-67-89" });
			var ann = new AuthData("+79123456789", UserSearchScope.Phone);
			var max = new AuthData("+79000000001", UserSearchScope.Phone);
			var maxByCard = client.TryFindGuest(new AuthData("M100", UserSearchScope.Card));
			Assert.Equal(("Max", "Max", "M100"), (client.TryFindGuest(max).Guest.Name, maxByCard.Guest.Name, maxByCard.CardNumber));
			Assert.Equal("Ann", client.TryFindGuest(ann).Guest.Name);
			var bind = new BindCardToPhoneRequest { CardNumber = "C100", PhoneNumber = "89123456789" };
			client.BindCardToPhone(bind);
			var byCard = client.TryFindGuest(new AuthData("C100", UserSearchScope.Card));
			Assert.Equal(("Ann", "C100"), (byCard.Guest.Name, byCard.CardTrack));
			Assert.Contains("C100 already exists", Assert.ThrowsAny<FaultException>(() => client.BindCardToPhone(bind)).Message);
			Assert.Contains("not found", Assert.ThrowsAny<FaultException>(() => client.TryFindGuest(new AuthData("+70000000000", UserSearchScope.Phone))).Message);

			Assert.Equal(150m, client.GetUserWallets(new UserWalletsRequest { AuthData = max }).Wallets.Single().Balance);
			var activate = new ActivateCertificateRequest { CertificateNumber = "CERT1", AuthData = ann };
			client.ActivateCertificate(activate);
			var certificate = client.GetCertificateInfo(new CertificateInfoRequest { Number = "CERT1" });
			Assert.Equal(("Activated", "Ann", 500m), (certificate.Certificate.Status, certificate.Guest.Name, certificate.Balance));
			Assert.Contains("already activated", Assert.ThrowsAny<FaultException>(() => client.ActivateCertificate(activate)).Message);
			Assert.Contains("The certificate is deleted.", Assert.ThrowsAny<FaultException>(() => client.ActivateCertificate(new ActivateCertificateRequest { CertificateNumber = "CERT2" })).Message);

			client.SetGuestFindFaceId(new SetGuestFindFaceIdRequest { FindFaceId = "face1", GuestAuthData = ann });
			Assert.Equal((true, false), (client.CheckGuestHasFindFaceId(ann), client.CheckGuestHasFindFaceId(max)));
			Assert.Equal("+79000000001", client.SetReferrer(new SetReferrerRequest { GuestAuthData = ann, ReferrerAuthData = new List<AuthData> { max } }).Phone);
			Assert.Equal("Max Roe", client.GetReferrerInfo(ann).Name);
		}

	}

	public class ServiceLifeTests
	{
		[Fact]
		public void Jobs_RunOnTheirScheduleAndTheServiceStops()
		{
			var rolledLog = Path.Combine(PosServiceProcess.BaseDir, "logs", "midaRex-full.log.2000-01-01");
			Directory.CreateDirectory(Path.GetDirectoryName(rolledLog));
			File.WriteAllText(rolledLog, "old");
			if (Directory.Exists(LiteDbHelper.RootDirectory))
				Directory.Delete(LiteDbHelper.RootDirectory, true);
			using (var orders = new PosRepositoryFactory().Order)
				orders.Add(new PosOrder { Id = Guid.NewGuid(), OpenTime = DateTimeOffset.Now.AddDays(-40) });
			var intervals = new[] { "Synchronize", "GetServerCommands", "CleanupSentData", "IndexDefragmentation", "LogCompressor", "LogPosSettings", "LogVersion" };
			using (var jobs = new PosServiceProcess(settings: intervals.ToDictionary(i => i + "Interval", i => "00:00:02")))
			{
				foreach (var text in new[] { "Sync job finished.", "PosGetServerCommandsJob job finished.", "Expired orders amount = 1", "Index defragmentation finished.",
					"Current PosSettings: NULL", "time zone", "Expired orders amount = 0" })
					jobs.WaitFor(text);
				Assert.True(SpinWait.SpinUntil(() => File.Exists(rolledLog + ".zip"), 30000));
				Assert.Equal(0, jobs.Stop());
				Assert.Contains("midaRex POS service has stopped successfully.", jobs.Log);
			}
		}

		[Theory]
		[InlineData(0, "DBVersion not found.")]
		[InlineData(2, "DBVersion must be unique.")]
		public void Start_FailsAndStopsWithoutASingleDBVersion(int dbVersions, string error)
		{
			using (var failing = new PosServiceProcess(dbVersions))
			{
				failing.WaitFor("Fatal error. Exception while starting midaRexPOS service.");
				failing.WaitFor("midaRex POS service has stopped successfully.");
				Assert.Contains(error, failing.Log);
				Assert.Equal(0, failing.Stop());
				Assert.DoesNotContain("host ready", failing.Log);
			}
		}

		[Fact]
		public void Start_LogsWhyTheConfigurationFailed()
		{
			using (var failing = new PosServiceProcess(settings: new Dictionary<string, string> { ["ConnectionString"] = "Data Source=/nonexistent/pos.db" }))
			{
				failing.WaitFor("Context not created.");
				Assert.Matches("starting midaRexPOS service\\.\\s+[^\\n]*Unable to open the database file", failing.Log);
			}
		}

		[Fact]
		public void UpdateSettings_WithAnotherLoginRecreatesTheDatabaseAndExits()
		{
			using (var restarting = new PosServiceProcess())
			{
				restarting.WaitFor("host ready");
				Assert.ThrowsAny<FaultException>(() => restarting.Client<IQuarimexPosConfigurationService>().BackupLocalDbInstance("pos", "secret"));
				restarting.Client<IQuarimexPosConfigurationService>().UpdateSettings(ServiceTests.SettingsDto("pos", "secret"));
				// The synchronization that saved settings start ends before the database is deleted.
				restarting.WaitFor("Released lock token for Uniform synchronization.");
				Assert.ThrowsAny<Exception>(() => restarting.Client<IQuarimexPosConfigurationService>().UpdateSettings(ServiceTests.SettingsDto("other", "secret")));
				Assert.Equal(0, restarting.WaitForExit());
				Assert.Contains("Recreating database requested from Front", restarting.Log);
				Assert.False(File.Exists(restarting.DbFile), restarting.Log);
			}
		}
	}
}

namespace Quarimex.Pos.Host.Tests.SyncClient
{
	/// <summary>
	/// Mono's WCF client never completes a Task-returning operation: this contract calls it as void.
	/// </summary>
	[ServiceContract]
	public interface IQuarimexPosConfigurationService
	{
		[OperationContract]
		void ForceGetCommands();
	}
}
