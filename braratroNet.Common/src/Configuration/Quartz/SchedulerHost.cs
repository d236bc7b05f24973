/*
 * Runs container-supplied job objects in a private Quartz scheduler. Start keys each entry, maps
 * the keys to their instances for the job factory and schedules a placeholder type under each key,
 * so every firing gets the configured instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using global::Quartz;
using global::Quartz.Impl;
using global::Quartz.Spi;

namespace braratroNet.Base.Configuration.Quartz
{
	/// <summary>
	/// A job object from the container with its schedule: every Interval, the first time StartDelay +
	/// Interval after the start, or by CronExpression when that is set.
	/// </summary>
	public class ScheduledJob
	{
		public IJob Job { get; set; }

		public TimeSpan Interval { get; set; }

		public TimeSpan StartDelay { get; set; }

		public string CronExpression { get; set; }
	}

	/// <summary>
	/// Runs the configured job objects in an own in-memory Quartz scheduler; one run of a job at a
	/// time.
	/// </summary>
	public class SchedulerHost : IDisposable
	{
		private IScheduler scheduler;

		public IList<ScheduledJob> Jobs { get; set; } = new List<ScheduledJob>();

		public void Start()
		{
			var properties = new NameValueCollection
			{
				["quartz.scheduler.instanceName"] = "SchedulerHost" + Guid.NewGuid().ToString("N"),
				["quartz.threadPool.maxConcurrency"] = "4"
			};
			scheduler = new StdSchedulerFactory(properties).GetScheduler().GetAwaiter().GetResult();
			// The key is the entry's position plus its job type name, so the third entry holding
			// LogCompressorJob gets job2-LogCompressorJob. IndexOf returns the first equal entry,
			// so listing one ScheduledJob twice makes ToDictionary throw.
			var jobs = Jobs.ToDictionary(j => new JobKey("job" + Jobs.IndexOf(j) + "-" + j.Job.GetType().Name), j => j);
			scheduler.JobFactory = new InstanceJobFactory(jobs.ToDictionary(j => j.Key, j => j.Value.Job));
			foreach (var job in jobs)
			{
				// The first run comes StartDelay + Interval from now, even with a cron schedule: a
				// delay of 1 min and an interval of 5 min give a first run after 6 min.
				var trigger = TriggerBuilder.Create().StartAt(DateTimeOffset.UtcNow + job.Value.StartDelay + job.Value.Interval);
				trigger = job.Value.CronExpression != null
					? trigger.WithCronSchedule(job.Value.CronExpression)
					: trigger.WithSimpleSchedule(s => s.WithInterval(job.Value.Interval).RepeatForever());
				scheduler.ScheduleJob(JobBuilder.Create<NonConcurrentJob>().WithIdentity(job.Key).Build(), trigger.Build())
					.GetAwaiter().GetResult();
			}
			scheduler.Start().GetAwaiter().GetResult();
		}

		public void Stop()
		{
			// Waits for running jobs to finish; a repeated call finds null and returns.
			scheduler?.Shutdown(true).GetAwaiter().GetResult();
			scheduler = null;
		}

		public void Dispose()
		{
			Stop();
		}

		/// <summary>
		/// Quartz reads DisallowConcurrentExecution from this type, so each key runs one at a time.
		/// Execute is not reached, because the factory returns the configured instance.
		/// </summary>
		[DisallowConcurrentExecution]
		private sealed class NonConcurrentJob : IJob
		{
			public System.Threading.Tasks.Task Execute(IJobExecutionContext context)
			{
				throw new NotSupportedException();
			}
		}

		private sealed class InstanceJobFactory : IJobFactory
		{
			private readonly IDictionary<JobKey, IJob> jobs;

			public InstanceJobFactory(IDictionary<JobKey, IJob> jobs)
			{
				this.jobs = jobs;
			}

			public IJob NewJob(TriggerFiredBundle bundle, IScheduler scheduler)
			{
				return jobs[bundle.JobDetail.Key];
			}

			public void ReturnJob(IJob job)
			{
			}
		}
	}
}
