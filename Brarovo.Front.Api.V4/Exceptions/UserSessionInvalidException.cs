/*
 * Signals that no user shift is selected, with an optional message and inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Exceptions
{
    /// <summary>
    /// Не выбрана смена пользователя.
    /// </summary>
    [Serializable]
    public class UserSessionInvalidException : FrontApiException
    {
        public UserSessionInvalidException()
        {
        }
        
        public UserSessionInvalidException(string message) : base (message)
        {
        }

        public UserSessionInvalidException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Reached only when the exception is rebuilt from a stream.
        /// </summary>
        private UserSessionInvalidException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
