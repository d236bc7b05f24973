/*
 * Entry point of the plugin host process. Main parses the command line, optionally hides the
 * console and configures logging. It then creates a separate application domain for the plugin
 * with a PluginRunner inside it, and blocks in Run until the plugin is told to stop. The nested
 * using blocks fix the teardown order: runner, then plugin domain, then log. A one-second hang
 * watchdog then ends the process with exit code -1 if it is still alive.
 */
using System;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Text;
using Brarovo.Front.Api.Host.ConsoleUtils;
using Brarovo.Front.Api.Host.Logging;
using Brarovo.Front.Api.Ipc;
using System.Diagnostics;

namespace Brarovo.Front.Api.Host
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            // Null means parsing failed or stopped, and TryParse has already printed any message.
            var setup = HostSetup.TryParse(args);
            if (setup == null)
                return;

            bool consoleExists = ConsoleWindow.Exists();
            // Once hidden, the console counts as absent, so Log adds no console appender and the
            // mode is printed as background.
            if (consoleExists && setup.HideWindow)
            {
                ConsoleWindow.Hide();
                consoleExists = false;
            }

            using (var log = new Log(setup.LogFilePath, consoleExists))
            {
                var serializableLog = new SerializableLog(log);
                // The handler captures serializableLog. It is removed after the plugin domain is
                // unloaded and before the Log is disposed.
                UnhandledExceptionEventHandler exceptionHandler = (_, e) => OnHostDomainUnhandledException(e, serializableLog);
                AppDomain.CurrentDomain.UnhandledException += exceptionHandler;

                PrintVersionInfo(serializableLog);
                PrintHostSetup(setup, consoleExists, serializableLog);
                PrintPluginAssemblyInfo(setup.AssemblyPath, serializableLog);

                // PluginRunner is constructed inside the plugin domain with serializableLog as its
                // argument. So Run and Dispose execute there, while logging comes back to this
                // domain's Log.
                using (var domain = new PluginDomain(setup, serializableLog))
                using (var runner = domain.Create<PluginRunner>(serializableLog))
                {
                    runner.Run(
                        setup.AssemblyPath,
                        setup.ClassName,
                        setup.PluginName,
                        setup.LicenseModuleId,
                        GetServiceUri());
                }
                AppDomain.CurrentDomain.UnhandledException -= exceptionHandler;
                serializableLog.Info("Shutdown completed");
            }

            // By now every resource is released. If something, such as a remaining foreground
            // thread, keeps the process alive for one more second, the watchdog exits with code
            // -1.
            HangWatchdog.ForceShutdownIn(HangWatchdog.ShutdownCompleteTimeout);
        }

        /// <summary>
        /// Хост не валился раньше при таких ошибках, поддержим обратную совместимость.
        /// </summary>
        /// <param name="e">Описание исключения</param>
        /// <param name="log">Сериализуемый лог</param>
        private static void OnHostDomainUnhandledException(UnhandledExceptionEventArgs e, SerializableLog log)
        {
            // Only logs the exception; the runtime's handling of it is left unchanged.
            log.Error("UnhandledException in host domain:", (Exception)e.ExceptionObject);
        }

        private static void PrintVersionInfo(SerializableLog log)
        {
            AssemblyName currentAssembly = Assembly.GetExecutingAssembly().GetName();
            log.Info("================================================================================");
            log.InfoFormat("{0} ver. {1}", currentAssembly.Name, currentAssembly.Version);
            log.Info("================================================================================");
        }

        private static void PrintHostSetup(HostSetup setup, bool hasWindow, SerializableLog log)
        {
            if (setup == null)
                throw new ArgumentNullException("setup");
            if (log == null)
                throw new ArgumentNullException("log");

            // For example, a visible console gives "console" and a hidden one gives "background"
            // in the startup line.
            string mode = hasWindow ? "console" : "background";
            int processId = Process.GetCurrentProcess().Id;
            log.InfoFormat("Host process {0} ({1}) for “{2}” class from “{3}” assembly is running in {4} mode.",
                setup.PluginName, processId, setup.ClassName, setup.AssemblyPath, mode);
        }

        private static void PrintPluginAssemblyInfo(string assemblyPath, SerializableLog log)
        {
            if (assemblyPath == null)
                throw new ArgumentNullException("assemblyPath");
            if (log == null)
                throw new ArgumentNullException("log");

            // get version and copyright info from assembly
            var info = FileVersionInfo.GetVersionInfo(assemblyPath);
            // format
            var plugInfo = new StringBuilder();
            plugInfo.AppendLine("Plugin assembly info:");
            plugInfo.AppendFormat("  {0} {1}", info.CompanyName, info.LegalTrademarks);
            plugInfo.AppendLine();
            plugInfo.AppendFormat("  {0} v{1}, {2} ({3} v{4}, {5})",
                info.ProductName, info.ProductVersion, info.Comments,
                info.OriginalFilename, info.FileVersion, info.FileDescription);
            // log
            log.Info(plugInfo.ToString());
        }

        private static string GetServiceUri()
        {
            var apiVersion = Assembly.GetEntryAssembly().GetName().Version;

            var segment = String.Format("v{0}/PluginHostingService", apiVersion);

            var uri = new UriBuilder("ipc", "Brarovo.Front.Api.Service", -1, segment);
            return uri.ToString();
        }
    }
}
