/*
 * A front plugin that logs its start when constructed and tries to take a license slot for one
 * fixed module. Dispose releases that slot, if one was taken, and logs the stop.
 */
using System;
using Brarovo.Front.Api.V4;
using Brarovo.Front.Api.V4.Exceptions;

namespace ExamplePlugin
{
    /// <summary>
    /// A V4 plugin: logs through the plugin context and asks the front's licensing service for a slot.
    /// </summary>
    public sealed class ExamplePlugin : IFrontPlugin
    {
        private const int ModuleId = 21005108;
        private readonly IDisposable slot;

        public ExamplePlugin()
        {
            PluginContext.Log.Info("Example plugin started");
            try
            {
                slot = PluginContext.Licensing.AcquireSlot(ModuleId, Guid.NewGuid());
                PluginContext.Log.InfoFormat("License slot for module {0} acquired", ModuleId);
            }
            catch (LicenseRestrictionException e)
            {
                // A refused slot is only logged. The plugin still loads, and slot stays null,
                // which Dispose checks before releasing it.
                PluginContext.Log.WarnFormat("License slot refused: {0}", e.Message);
            }
        }

        public void Dispose()
        {
            if (slot != null)
                slot.Dispose();
            PluginContext.Log.Info("Example plugin stopped");
        }
    }
}
