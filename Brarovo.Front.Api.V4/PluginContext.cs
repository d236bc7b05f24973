using System;

namespace Brarovo.Front.Api.V4
{
    /// <summary>
    /// What the host hands a plugin: the front's services, the log and the action that shuts the
    /// plugin down. Set by the host before the plugin instance is created.
    /// </summary>
    public static class PluginContext
    {
        private static Action shutdown;

        public static void Initialize(IServiceProvider serviceProvider, Action shutdown, ILog log)
        {
            PluginContext.shutdown = shutdown;
            Log = log;
            Operations = (IOperationService)serviceProvider.GetService(typeof(IOperationService));
            Notifications = (INotificationService)serviceProvider.GetService(typeof(INotificationService));
            Integration = (IPluginIntegrationService)serviceProvider.GetService(typeof(IPluginIntegrationService));
            Licensing = (ILicensingService)serviceProvider.GetService(typeof(ILicensingService));
            InternalOperations = (IInternalOperationService)serviceProvider.GetService(typeof(IInternalOperationService));
        }

        public static ILog Log { get; private set; }
        public static IOperationService Operations { get; private set; }
        public static INotificationService Notifications { get; private set; }
        public static IPluginIntegrationService Integration { get; private set; }
        public static ILicensingService Licensing { get; private set; }
        public static IInternalOperationService InternalOperations { get; private set; }

        /// <summary>
        /// Asks the host to shut this plugin down.
        /// </summary>
        public static void Shutdown()
        {
            shutdown();
        }
    }
}
