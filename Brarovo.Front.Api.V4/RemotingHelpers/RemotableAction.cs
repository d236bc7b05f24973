/*
 * Wraps a delegate of one, two or three arguments in a MarshalByRefObject. Under .NET remoting,
 * another application domain therefore gets a proxy rather than a copy, and calling Invoke through
 * that proxy runs the delegate in the domain that created the wrapper. Each constructor rejects a
 * null delegate with ArgumentNullException. Each InitializeLifetimeService returns null, which
 * gives the wrapper an infinite lease.
 */
using System;

namespace Brarovo.Front.Api.V4.RemotingHelpers
{
    /// <summary>
    /// A callback that INotificationService calls from the front: it stays in the plugin's process
    /// and crosses remoting by reference, so the front's call runs the action in the plugin.
    /// </summary>
    public sealed class RemotableAction<T> : MarshalByRefObject
    {
        private readonly Action<T> action;

        public RemotableAction(Action<T> action)
        {
            if (action == null)
                throw new ArgumentNullException("action");
            this.action = action;
        }

        public void Invoke(T arg)
        {
            // Any exception the delegate throws goes back to whoever called Invoke.
            action(arg);
        }

        /// <summary>
        /// A null lease never expires. Under the default lease, an idle wrapper could be
        /// disconnected, and later calls through the front's proxy would fail.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    public sealed class RemotableAction<T1, T2> : MarshalByRefObject
    {
        private readonly Action<T1, T2> action;

        public RemotableAction(Action<T1, T2> action)
        {
            if (action == null)
                throw new ArgumentNullException("action");
            this.action = action;
        }

        public void Invoke(T1 arg1, T2 arg2)
        {
            action(arg1, arg2);
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    public sealed class RemotableAction<T1, T2, T3> : MarshalByRefObject
    {
        private readonly Action<T1, T2, T3> action;

        public RemotableAction(Action<T1, T2, T3> action)
        {
            if (action == null)
                throw new ArgumentNullException("action");
            this.action = action;
        }

        public void Invoke(T1 arg1, T2 arg2, T3 arg3)
        {
            action(arg1, arg2, arg3);
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
