/*
 * A serializable shutdown signal whose Shutdown call does nothing.
 */
using System;

namespace Brarovo.Front.Api.Ipc
{
    [Serializable]
    public sealed class DummyShutdownSignal : IShutdownSignal
    {
        public void Shutdown()
        {}
    }
}
