/*
 * Wraps a manual-reset event as a remotable shutdown signal. Shutdown sets it and Wait blocks
 * until it is set. Once set it stays set, so later waits return at once. Dispose also disconnects
 * the object from remoting.
 */
using System;
using System.Threading;
using Brarovo.Front.Api.Ipc;

namespace Brarovo.Front.Api.Host
{
    internal sealed class MarshallableEventWaitHandle : MarshalByRefObject, IShutdownSignal, IDisposable
    {
        private readonly EventWaitHandle waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);

        public void Dispose()
        {
            waitHandle.Dispose();
            System.Runtime.Remoting.RemotingServices.Disconnect(this);
        }

        public override Object InitializeLifetimeService()
        {
            return null;
        }

        public void Shutdown()
        {
            waitHandle.Set();
        }

        public void Wait()
        {
            waitHandle.WaitOne();
        }
    }
}
