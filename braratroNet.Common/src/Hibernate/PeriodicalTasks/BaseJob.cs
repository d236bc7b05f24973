using System;
using System.Threading.Tasks;
using braratroNet.Common.Domain.DAL;
using braratroNet.Common.Logging;
using Quartz;

namespace braratroNet.Common.Hibernate.PeriodicalTasks
{
	/// <summary>
	/// Receives what a job run failed with.
	/// </summary>
	public interface IJobExceptionHandler
	{
		void HandleException(Exception exception);
	}

	/// <summary>
	/// Quartz job whose work runs synchronously in ExecuteInternal. A failure is logged and handed
	/// to ExceptionHandler; it does not reach the scheduler, so the trigger keeps firing.
	/// </summary>
	public abstract class BaseJob : IJob
	{
		protected BaseJob()
		{
			Log = BraratroBizLogManager.GetLogger(GetType());
		}

		protected ILog Log { get; }

		public ISessionManager SessionManager { get; set; }

		public IJobExceptionHandler ExceptionHandler { get; set; }

		public Task Execute(IJobExecutionContext context)
		{
			try
			{
				ExecuteInternal(context, ExceptionHandler);
			}
			catch (Exception e)
			{
				Log.Error($"Job {GetType().Name} failed.", e);
				ExceptionHandler?.HandleException(e);
			}
			return Task.CompletedTask;
		}

		protected abstract void ExecuteInternal(IJobExecutionContext context, IJobExceptionHandler exceptionHandler);
	}
}
