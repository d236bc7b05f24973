/*
 * Signals a failure to connect to the server, optionally wrapping the exception that caused it.
 */
using System;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Exceptions
{
    /// <summary>
    /// Ошибка подключения к серверу
    /// </summary>     
    [Serializable]
    public class ServerConnectionException : FrontApiException
    {
        public ServerConnectionException()
        {
        }

        public ServerConnectionException(string message) : base(message)
        {
        }

        public ServerConnectionException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Private although the class is unsealed, so subclasses cannot chain to it for
        /// deserialization.
        /// </summary>
        private ServerConnectionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
