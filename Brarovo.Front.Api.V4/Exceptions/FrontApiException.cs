/*
 * Abstract root of the API's exceptions; subclasses choose which of these protected constructors
 * to chain to.
 */
using System;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Exceptions
{
    /// <summary>
    /// Базовый класс исключений, возникающих в процессе вызова Api метода.
    /// </summary>
    [Serializable]
    public abstract class FrontApiException : Exception
    {
        protected FrontApiException()
        {
        }

        protected FrontApiException(string message) : base(message)
        {
        }
        
        /// <summary>
        /// The message is formatted once here, so a null format throws ArgumentNullException and a
        /// placeholder beyond the arguments throws FormatException.
        /// </summary>
        protected FrontApiException(string messageFormat, params object[] args) : base(string.Format(messageFormat, args))
        {
        }
        
        protected FrontApiException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Protected so serializable subclasses can restore the base exception state.
        /// </summary>
        protected FrontApiException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
