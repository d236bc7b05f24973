using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using braratroNet.Common.Logging;
using log4net;
using log4net.Config;
using log4net.Core;
using log4net.Repository.Hierarchy;
using Spring.Context;
using Spring.Context.Support;

namespace braratroNet.Base.Configuration
{
	/// <summary>
	/// Sets up logging and the service's Spring contexts from the configuration files next to the
	/// executable.
	/// </summary>
	public static class ConfigurationHelper
	{
		private static readonly Common.Logging.ILog log = BraratroBizLogManager.GetLogger(typeof(ConfigurationHelper));

		/// <summary>
		/// Configures log4net from the application's configuration file (console output when it has
		/// no log4net section) and returns the additional context built from the named file (empty
		/// when null).
		/// </summary>
		public static IApplicationContext ConfigureLogFromSpring(string configName)
		{
			if (ConfigurationManager.GetSection("log4net") != null)
				XmlConfigurator.Configure();
			else
				BasicConfigurator.Configure();
			return configName == null
				? new XmlApplicationContext("additional", null)
				: new XmlApplicationContext("additional", null, GetPath(configName));
		}

		/// <summary>
		/// Builds the root context from the named files (the additional context as its parent) and
		/// registers it.
		/// </summary>
		public static Task Configure(CancellationToken token, string[] configNames, IApplicationContext parentContext)
		{
			return Task.Run(() =>
			{
				try
				{
					var context = new XmlApplicationContext(ContextRegistry.DefaultRootContextName, parentContext, configNames.Select(GetPath).ToArray());
					if (token.IsCancellationRequested)
					{
						context.Dispose();
						token.ThrowIfCancellationRequested();
					}
					ContextRegistry.RegisterContext(context);
				}
				catch (Exception e) when (!(e is OperationCanceledException))
				{
					LogExceptionHelper.LogException(log, "Configuring the service from " + string.Join(", ", configNames) + " failed.", e);
					throw;
				}
			}, token);
		}

		/// <summary>
		/// Leaves only warnings and errors of the container in the log once the service is configured.
		/// </summary>
		public static void DisableSpringLog()
		{
			((Logger) LogManager.GetLogger("Spring").Logger).Level = Level.Warn;
		}

		public static void LogVersionAndTimeZone()
		{
			var assembly = System.Reflection.Assembly.GetEntryAssembly() ?? typeof(ConfigurationHelper).Assembly;
			log.InfoFormat("Version: {0}, time zone: {1} (UTC offset {2}).",
				assembly.GetName().Version, TimeZoneInfo.Local.Id, TimeZoneInfo.Local.GetUtcOffset(DateTime.Now));
		}

		private static string GetPath(string configName)
		{
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, configName);
		}
	}
}
