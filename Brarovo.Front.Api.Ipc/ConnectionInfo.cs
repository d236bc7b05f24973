/*
 * An immutable, serializable pair returned from a connect call: the service's process id and a
 * service provider. Both are set once in the constructor and exposed through read-only properties.
 */
using System;

namespace Brarovo.Front.Api.Ipc
{
    [Serializable]
    public sealed class ConnectionInfo
    {
        public ConnectionInfo(int serviceProcessId, IServiceProvider serviceProvider)
        {
            // Rejecting null here means ServiceProvider never returns null.
            if (serviceProvider == null)
            {
                throw new ArgumentNullException("serviceProvider");
            }

            // The process id is stored unchecked, so zero or negative values are kept as given.
            this.serviceProcessId = serviceProcessId;
            this.serviceProvider = serviceProvider;
        }

        public int ServiceProcessId
        {
            get
            {
                return serviceProcessId;
            }
        }

        public IServiceProvider ServiceProvider
        {
            get
            {
                return serviceProvider;
            }
        }

        private readonly int serviceProcessId;
        private readonly IServiceProvider serviceProvider;
    }
}
