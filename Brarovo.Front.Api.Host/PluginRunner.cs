/*
 * Runs inside the plugin application domain and drives a plugin's whole life there. The
 * constructor hooks the domain's unhandled-exception event and registers an IPC channel named
 * after the process, and Dispose undoes both. Run connects to the hosting service, watches the
 * service process and initializes the V4, V5 and V6 plugin contexts. It then creates the plugin,
 * checks for a supported IFrontPlugin, blocks on a shared shutdown signal and finally disposes the
 * plugin. The signal can be set through the service, the plugin contexts or the service process
 * exiting, which also arms the hang watchdog.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Security.Principal;
using Brarovo.Front.Api.Host.Logging;
using Brarovo.Front.Api.Ipc;
using V4 = Brarovo.Front.Api.V4;
using V5 = Brarovo.Front.Api.V5;
using V6 = Brarovo.Front.Api.V6;

namespace Brarovo.Front.Api.Host
{
	/// <summary>
	/// Run plugin in separate application domain.
	/// </summary>
	/// <remarks>
	/// This object is marshalled and runs in separate application domain,
	/// therefore one should use <see cref="SerializableLog"/> for logging.
	/// </remarks>
	internal sealed class PluginRunner : MarshalByRefObject, IDisposable
	{
	    #region Construction

	    /// <summary>
	    /// The instance is created in the plugin domain, so AppDomain.CurrentDomain here and in
	    /// Dispose is that domain, not the host's.
	    /// </summary>
	    public PluginRunner(SerializableLog log)
			  {
		          if (log == null)
			                      throw new ArgumentNullException("log");
	              // scope
	              this.log = log;

	              // Add exception dump handler
	              AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;

	              // Create IPC channel
	              log.Info("Registering ipc channel...");
		          // Registered before Run, so that the shutdown signal handed to the service by
		          // reference can be called back through a server channel in this domain.
		          this.ipcChannel = CreateAndRegisterIpcChannel();
		      }

	    #endregion

	    #region IDisposable

	    /// <summary>
	    /// Unregistering the channel and disconnecting this object stop further remote calls into
	    /// the domain before Program unloads it.
	    /// </summary>
	    public void Dispose()
	    {
	        log.InfoFormat("Unregistering ipc channel...");
	        ChannelServices.UnregisterChannel(ipcChannel);
	        RemotingServices.Disconnect(this);

	        // Remove exception dump handler
	        AppDomain.CurrentDomain.UnhandledException -= CurrentDomainOnUnhandledException;
	    }

	    #endregion

	    #region MarshalByRefObject

	    /// <summary>
	    /// Швартуемся навечно.
	    /// </summary>
	    public override object InitializeLifetimeService()
	    {
	        // Бессрочная аренда
	        return null;
	    }

	    #endregion

	    #region Public methods

	    /// <summary>
	    /// Blocks until the shutdown signal is set. Every early return leaves through the using
	    /// blocks, so the signal and the process handle are disposed on all paths.
	    /// </summary>
	    public void Run(string assemblyPath, string className, string pluginName, int licenseModuleId, string serviceUri
	        )
		          {
		              if (assemblyPath == null)
			                  throw new ArgumentNullException("assemblyPath");
	              if (className == null)
		                  throw new ArgumentNullException("className");
	              if (pluginName == null)
		                  throw new ArgumentNullException("pluginName");
	              if (serviceUri == null)
		                  throw new ArgumentNullException("serviceUri");

	              using (var shutdownSignal = new MarshallableEventWaitHandle())
	              {
					// Null means the service refused the connection or could not be reached, and
					// the reason is already logged as a warning.
					ConnectionInfo connectionInfo = TryConnect(pluginName, licenseModuleId, shutdownSignal, serviceUri, this.log);
		              if (connectionInfo == null)
		                  return;

		              // Process.GetProcessById throws ArgumentException if no process with that id
		              // is running, and nothing here catches it.
		              using (var serviceProcess = Process.GetProcessById(connectionInfo.ServiceProcessId))
		              {
		                  // When the service exits, the signal releases the Wait below. Fifteen
		                  // seconds later the watchdog ends the whole process with
		                  // Environment.Exit(-1) if it is still running.
		                  var serviceExitedHandler = new EventHandler((s, e) => {
		                      log.Info("Service process exited.");
		                      shutdownSignal.Shutdown();
		                      // Если процесс плагина зависнет, нам его убьют. Или пусть сам убивает себя.
		                      HangWatchdog.ForceShutdownIn(HangWatchdog.OrphanShutdownTimeout);
		                  });
		                  // The handler is attached before EnableRaisingEvents, and HasExited is
		                  // checked only afterwards. So an exit around the subscription is seen
		                  // either by the event or by the check.
		                  serviceProcess.Exited += serviceExitedHandler;
		                  serviceProcess.EnableRaisingEvents = true;

		                  if (serviceProcess.HasExited)
		                  {
		                      log.Info("Service process has already exited.");
		                      return;
		                  }

		                  // Contexts are set before the instance exists, so they are already
		                  // initialized when the plugin constructor runs.
		                  InitializePluginContexts(connectionInfo.ServiceProvider, shutdownSignal, this.log);

						  log.Info("Plugin context initialized, creating plugin instance...");
		                  IDisposable plugin = TryCreatePluginInstance(assemblyPath, className);
		                  if (plugin == null)
		                      return;
		                  log.InfoFormat("Instance of “{0}” created", className);

		                  // A plugin with no supported interface is disposed right away, and Run
		                  // returns without waiting.
		                  if (!CheckAndLogPluginVersion(plugin, this.log))
		                  {
		                      TryDisposePlugin(plugin);
		                      return;
		                  }

		                  // wait for shutdown signal
		                  shutdownSignal.Wait();

		                  // detach from the plugin
		                  serviceProcess.EnableRaisingEvents = false;
		                  // Detaching before disposing the plugin means a later service exit no
		                  // longer arms the watchdog during a normal shutdown.
		                  serviceProcess.Exited -= serviceExitedHandler;

		                  TryDisposePlugin(plugin);
		              }
		          }
	    }

		      /// <summary>
		      /// Covers only the plugin domain; Program installs a separate handler for the host
		      /// domain.
		      /// </summary>
		      private void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs e)
		      {
		          // We can not rethrow exception with new stacktrace,
		          // thus we can only log it.
		          log.Error("UnhandledException in plugin domain:", (Exception) e.ExceptionObject);
		      }

	    #endregion

	    #region Private methods

	    /// <summary>
	    /// Returns the service's ConnectionInfo, or null on ConnectionDeniedException or
	    /// RemotingException. Any other exception propagates out of Run.
	    /// </summary>
	    private static ConnectionInfo TryConnect(
	        string pluginName,
	        int licenseModuleId,
	        IShutdownSignal shutdownSignal,
	        string serviceUri,
	        SerializableLog log)
		          {
		              if (pluginName == null)
		                  throw new ArgumentNullException("pluginName");
	              if (shutdownSignal == null)
		                  throw new ArgumentNullException("shutdownSignal");
	              if (serviceUri == null)
		                  throw new ArgumentNullException("serviceUri");
	              if (log == null)
		                  throw new ArgumentNullException("log");

	              // RemotingServices.Connect only builds a proxy. The service is first reached by
	              // the Connect call below, which is why remoting failures are caught there.
	              IPluginHostingService pluginHostingService =
					GetRemoteObjectProxy<IPluginHostingService>(serviceUri);

		              try
		              {
		                  int currentProcessId = Process.GetCurrentProcess().Id;
		                  // The shutdown signal goes to the service as a remoting reference, so a
		                  // call the service makes on it sets the event in this domain.
		                  return pluginHostingService.Connect(currentProcessId, licenseModuleId, pluginName, shutdownSignal);
		              }
		              catch (ConnectionDeniedException e)
		              {
		                  log.Warn(e.Message);
		                  return null;
		              }
		              catch (RemotingException e)
		              {
		                  log.Warn(e.Message);
		                  return null;
		              }
		          }

	    private static T GetRemoteObjectProxy<T>(string url)
	    {
	        return (T) RemotingServices.Connect(typeof (T), url);
	    }

	    /// <summary>
	    /// Loads the assembly from its path into this domain and calls the class's public
	    /// parameterless constructor. Returns null after logging when loading, construction or the
	    /// IDisposable cast fails.
	    /// </summary>
	    private IDisposable TryCreatePluginInstance(
				string assemblyPath,
				string className)
		          {
		              if (assemblyPath == null)
		                  throw new ArgumentNullException("assemblyPath");
	              if (className == null)
		                  throw new ArgumentNullException("className");

	              try
		              {
		                  return (IDisposable) Activator.CreateInstanceFrom(assemblyPath, className).Unwrap();
		              }
		              catch (TargetInvocationException e)
		              {
		                  // TargetInvocationException wraps what the constructor threw, so the
		                  // inner exception is logged as well.
		                  log.Error("Couldn't create plugin instance, constructor thrown an exception:", e);
						  log.Error("InnerException:", e.InnerException);
		                  return null;
		              }
		              catch (Exception e)
		              {
		                  log.Error("Couldn't create plugin instance, constructor thrown an exception:", e);
		                  return null;
		              }
		          }

	    /// <summary>
	    /// Exceptions from the plugin's Dispose are logged and swallowed, so Run still returns and
	    /// the domain can be unloaded.
	    /// </summary>
	    private void TryDisposePlugin(IDisposable plugin)
		          {
		              if (plugin == null)
		                  throw new ArgumentNullException("plugin");

	              log.Info("Disposing plugin...");
	              try
	              {
	                  plugin.Dispose();
	              }
	              catch (Exception e)
	              {
	                  log.Error("Couldn't dispose plugin:", e);
	              }
	          }

	    private static void InitializePluginContexts(IServiceProvider serviceProvider, IShutdownSignal shutdownSignal, SerializableLog log)
	    {
	        if (serviceProvider == null)
	            throw new ArgumentNullException("serviceProvider");

	        if (shutdownSignal == null)
	            throw new ArgumentNullException("shutdownSignal");

	        if (log == null)
	            throw new ArgumentNullException("log");

	        serviceProvider = (IServiceProvider)(object)serviceProvider; // Mono fits a received proxy to an interface only on a cast
	        // Each API version gets the same service provider, shutdown callback and log, so
	        // whichever version the plugin uses finds its context ready. shutdownSignal.Shutdown
	        // is passed as a delegate that, when invoked, releases Run's wait.
	        V4.PluginContext.Initialize(serviceProvider, shutdownSignal.Shutdown, log);
	        V5.PluginContext.Initialize(serviceProvider, shutdownSignal.Shutdown, log);
	        V6.PluginContext.Initialize(serviceProvider, shutdownSignal.Shutdown, log);
	    }

	    private static bool CheckAndLogPluginVersion(object plugin, SerializableLog log)
		          {
		              if (plugin == null)
		                  throw new ArgumentNullException("plugin");

	              if (log == null)
		                  throw new ArgumentNullException("log");
	              
	              // Checked in the order V4, V5, V6, and the first match wins. So a plugin
	              // implementing several interfaces is reported as the earliest one.
	              if (plugin is V4.IFrontPlugin)
	              {
	                  log.Info("Initialized as V4 plugin.");
	                  return true;
	              }

	              if (plugin is V5.IFrontPlugin)
	              {
	                  log.Info("Initialized as V5 plugin.");
	                  return true;
	              }

	              if (plugin is V6.IFrontPlugin)
	              {
	                  log.Info("Initialized as V6 plugin.");
	                  return true;
	              }

	              log.ErrorFormat(
	                  "Plugin of type “{0}” implements none of supported Brarovo.Front.Api.Vx.IFrontPlugin interfaces.",
	                  plugin.GetType().FullName);
	              return false;
	          }

		      /// <summary>
		      /// Builds a secured IPC channel that carries binary-formatted remoting calls in both
		      /// directions and registers it in the current domain.
		      /// </summary>
		      private static IChannel CreateAndRegisterIpcChannel()
		      {
		          // Including the process id keeps the port unique per host process. For example,
		          // process 4242 gets the port Brarovo.Front.Api.Host-4242.
		          string ipcChannelName = String.Format("Brarovo.Front.Api.Host-{0}",
		              Process.GetCurrentProcess().Id);

		          var currentUserNtAccount = new NTAccount(WindowsIdentity.GetCurrent().Name); // the front that starts the host runs as this user
 
		          IDictionary clientProps = new Hashtable();
		          clientProps["name"] = ipcChannelName;
		          clientProps["portName"] = ipcChannelName;
		          // Identification lets the receiving side learn the caller's identity without
		          // acting as that caller.
		          clientProps["tokenImpersonationLevel"] = TokenImpersonationLevel.Identification;
		          clientProps["includeVersions"] = false;
		          clientProps["strictBinding"] = false;
		          clientProps["secure"] = true;
		          // Limits connections to the port to the account running this process.
		          clientProps["authorizedGroup"] = currentUserNtAccount.Value;
		          // Full filtering lets incoming calls deserialize object references, such as the
		          // shutdown signal passed to and from the service.
		          clientProps["typeFilterLevel"] = "Full";
		          clientProps["exclusiveAddressUse"] = true;
		          // The 5-second timeout becomes 5000 milliseconds.
		          clientProps["connectionTimeout"] = (int) IpcPortConnectionTimeout.TotalMilliseconds;
		          IDictionary formatterProps = new Hashtable(); // Mono's formatter sink providers reject the channel's own keys
		          // Only these three formatter settings are copied into formatterProps; the rest
		          // stay channel properties.
		          foreach (var key in new[] { "includeVersions", "strictBinding", "typeFilterLevel" }) formatterProps[key] = clientProps[key];
		          var ipcChannel = new IpcChannel(
		              properties: clientProps,
		              clientSinkProvider: new BinaryClientFormatterSinkProvider(formatterProps, null),
		              serverSinkProvider: new BinaryServerFormatterSinkProvider(formatterProps, null));
		          // Регистрация IPC-канала в домене
		          ChannelServices.RegisterChannel(ipcChannel, (IChannel)ipcChannel is ISecurableChannel); // not so under Mono
		          return ipcChannel;
		      }

	      #endregion

	    private readonly SerializableLog log;
	    private readonly IChannel ipcChannel;

        /// <summary>
        /// Converted to milliseconds for the channel's connectionTimeout.
        /// </summary>
        private static readonly TimeSpan IpcPortConnectionTimeout = TimeSpan.FromSeconds(5);
    }
}
