/*
 * Base for errors about input values breaking a rule; it is unsealed and its serialization
 * constructor is protected so subclasses can chain to it.
 */
using System;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Exceptions
{
    /// <summary>
    /// Нарушение ограничений на вводимые значения.
    /// </summary>
    [Serializable]
    public class ConstraintViolationException : FrontApiException
    {
        public ConstraintViolationException(string message) : base (message)
        {
        }
        
        /// <summary>
        /// A call with a string and an Exception binds to the inner-exception overload, not this
        /// one, because a normal-form match wins over params expansion.
        /// </summary>
        public ConstraintViolationException(string messageFormat, params object[] args) : base(messageFormat, args)
        {
        }
        
        public ConstraintViolationException(string message, Exception innerException) : base (message, innerException)
        {
        }

        /// <summary>
        /// Protected so derived exceptions can restore the base state during deserialization.
        /// </summary>
        protected ConstraintViolationException(SerializationInfo info, StreamingContext context) : base (info, context)
        {
        }
    }
}
