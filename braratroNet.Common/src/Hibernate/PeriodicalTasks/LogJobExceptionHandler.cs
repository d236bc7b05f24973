using System;
using braratroNet.Common.Logging;

namespace braratroNet.Common.Hibernate.PeriodicalTasks
{
	/// <summary>
	/// Writes a failed job run's exception, flattened, to the jobs' error log.
	/// </summary>
	public class LogJobExceptionHandler : IJobExceptionHandler
	{
		private static readonly ILog Log = BraratroBizLogManager.GetLogger(typeof(LogJobExceptionHandler));

		public void HandleException(Exception exception)
		{
			LogExceptionHelper.LogException(Log, "Job run failed.", exception);
		}
	}
}
