using System;
using System.IO;
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Config;
using midaRex.Pos.Synchronization.Services;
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
	}
}
