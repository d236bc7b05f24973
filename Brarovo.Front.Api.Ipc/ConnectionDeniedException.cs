/*
 * An exception that carries only a message and is marked serializable.
 */
using System;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.Ipc
{
    [Serializable]
    public sealed class ConnectionDeniedException: Exception
    {
        public ConnectionDeniedException(string message): base(message)
        {}

        /// <summary>
        /// Binary serialization calls this constructor to rebuild the exception when it is
        /// deserialized.
        /// </summary>
        private ConnectionDeniedException(SerializationInfo info, StreamingContext context): base(info, context)
        {}
    }
}
