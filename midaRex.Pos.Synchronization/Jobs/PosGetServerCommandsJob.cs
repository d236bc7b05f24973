/*
 * Scheduled job that runs ServerCommandsService.ProcessServerCommands once per trigger. The
 * service is set by property injection. Start and finish are logged even when the call throws, and
 * exceptions are not caught here.
 */
using braratroNet.Common.Hibernate.PeriodicalTasks;
using Quartz;
using midaRex.Pos.Synchronization.Services;

namespace midaRex.Pos.Synchronization.Jobs
{
	public class PosGetServerCommandsJob : BaseJob
	{
		public ServerCommandsService ServerCommandsService { private get; set; }

		protected override void ExecuteInternal(IJobExecutionContext context, IJobExceptionHandler exceptionHandler)
		{
			try
			{
				Log.Debug("PosGetServerCommandsJob job started.");
				ServerCommandsService.ProcessServerCommands();
			}
			finally
			{
				Log.Debug("PosGetServerCommandsJob job finished.");
			}
		}
	}
}
