/*
 * A connect contract that takes the process id, license module id, plugin name and shutdown
 * signal, and returns a ConnectionInfo.
 */
namespace Brarovo.Front.Api.Ipc
{
    public interface IPluginHostingService
    {
        ConnectionInfo Connect(int processId, int licenseModuleId, string pluginName, IShutdownSignal shutdownSignal);
    }
}
