/*
 * Scheduled job that runs one synchronization pass per trigger, calling Synchronize with false.
 * The service is set by property injection. The finish line is logged even when the pass throws,
 * and the exception is not caught here.
 */
using braratroNet.Common.Hibernate.PeriodicalTasks;
using Quartz;
using midaRex.Pos.Synchronization.Services;

namespace midaRex.Pos.Synchronization.Jobs
{
	/// <summary>
	/// Периодическая синхронизация с главным сервера
	/// </summary>
	public class PosSynchronizeJob : BaseJob
	{
		public UniformSynchronizeService SynchronizeService { private get; set; }

		protected override void ExecuteInternal(IJobExecutionContext context, IJobExceptionHandler exceptionHandler)
		{
			Log.Debug("Sync job started.");
			try
			{
				SynchronizeService.Synchronize(false);
			}
			finally
			{
				Log.Debug("Sync job finished.");
			}
		}
	}
}
