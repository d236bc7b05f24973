/*
 * Static slots set by Initialize for the provider, the shutdown action and the log. They are null
 * before the call, and each further call overwrites them.
 */
using System;

namespace Brarovo.Front.Api.V6
{
    public static class PluginContext
    {
        public static void Initialize(IServiceProvider serviceProvider, Action shutdown, ILog log)
        {
            ServiceProvider = serviceProvider;
            Shutdown = shutdown;
            Log = log;
        }

        public static IServiceProvider ServiceProvider { get; private set; }
        public static Action Shutdown { get; private set; }
        public static ILog Log { get; private set; }
    }
}
