/*
 * A callback contract with one Shutdown method, which DummyShutdownSignal implements as a no-op.
 */
namespace Brarovo.Front.Api.Ipc
{
    public interface IShutdownSignal
    {
        void Shutdown();
    }
}
