/*
 * Constant names for the service channel, per-host channels, hosting-service URI, and the
 * redirected-config and plugin folders.
 */
namespace Brarovo.Front.Api.Ipc
{
    public static class Addresses
    {
        public const string ServiceChannelName = "Brarovo.Front.Api.Service";
        public const string ServiceUriFormat = "v{0}/PluginHostingService";
        /// <summary>
        /// The {0} placeholder is filled through string.Format, so each formatted value yields a
        /// different channel name.
        /// </summary>
        public const string HostChannelNameFormat = "Brarovo.Front.Api.Host-{0}";

        public const string RedirectedConfigsPath = @"Brarovo.Front.Api\RedirectedConfigs";

        public const string PluginsPath = "Plugins";
    }
}
