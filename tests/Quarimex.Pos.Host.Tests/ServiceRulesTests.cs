using System;
using System.IO;
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Config;
using LoyaltyProgramEngine.Infrastructure.Data;
using midaRex.Pos.Synchronization.Services;
using Quarimex.Pos.Dal.Hibernate;
using Quarimex.Pos.Dal.Hibernate.Sqlite;
using Quarimex.Pos.Domain;
using Xunit;

namespace Quarimex.Pos.Host.Tests
{
	public class ServiceRulesTests
	{
		[Fact]
		public void UploadLogs_CollectsTheLogTheServiceWrites()
		{
			var repository = LogManager.CreateRepository(Guid.NewGuid().ToString());
			XmlConfigurator.Configure(repository, new FileInfo(Path.Combine(PosServiceProcess.BaseDir, "Quarimex.Pos.Host.exe.config")));
			var log = Path.GetFileName(repository.GetAppenders().OfType<FileAppender>().Single().File);
			try
			{
				Assert.Contains(LogFilesUploadService.PrepareLogs(DateTime.Today, DateTime.Today), file => file.FileName == log + ".zip");
			}
			finally
			{
				repository.Shutdown();
			}
		}

		[Fact]
		public void Ping_IsNotOfflineWhileMainIsInMaintenance()
		{
			var dbFile = Path.Combine(Path.GetTempPath(), $"pos-{Guid.NewGuid()}.db");
			var sessionManager = new PosHibernateSessionManager(new SqliteVendorSpecificFactory("Data Source=" + dbFile));
			var state = new PosServerState();
			var checker = new OfflineStatusChecker(state);
			sessionManager.RunTransacted(session =>
			{
				Assert.True(checker.GetOfflineStatus(session).IsOffline);
				state.MaintenanceOnMain = true;
				Assert.False(checker.GetOfflineStatus(session).IsOffline);
			});
			sessionManager.SessionFactory.Dispose();
			File.Delete(dbFile);
		}
	}
}
