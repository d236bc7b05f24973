using System;

namespace Brarovo.Front.Api.V4
{
    /// <summary>
    /// The plugin class. The host creates one instance in the plugin's process after
    /// <see cref="PluginContext.Initialize"/> and disposes it when the plugin is shut down.
    /// </summary>
    public interface IFrontPlugin : IDisposable
    {
    }
}
