/*
 * Signals a failed user authentication; it adds no data of its own and only forwards message and
 * inner exception to its base.
 */
using System;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Exceptions
{
    /// <summary>
    /// Ошибка аутентификации пользователя.
    /// </summary>
    [Serializable]
    public sealed class AuthenticationException : FrontApiException
    {
        public AuthenticationException()
        {
        }

        public AuthenticationException(string message) : base(message)
        {
        }

        public AuthenticationException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Private because the class is sealed; the runtime reaches it by reflection when
        /// rebuilding the exception from a stream.
        /// </summary>
        private AuthenticationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
