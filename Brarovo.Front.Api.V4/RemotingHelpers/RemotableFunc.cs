using System;

namespace Brarovo.Front.Api.V4.RemotingHelpers
{
    /// <summary>
    /// A callback with a result, handed to the front by reference like <see cref="RemotableAction{T}"/>.
    /// </summary>
    public sealed class RemotableFunc<T, TResult> : MarshalByRefObject
    {
        private readonly Func<T, TResult> func;

        public RemotableFunc(Func<T, TResult> func)
        {
            if (func == null)
                throw new ArgumentNullException("func");
            this.func = func;
        }

        public TResult Invoke(T arg)
        {
            return func(arg);
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
