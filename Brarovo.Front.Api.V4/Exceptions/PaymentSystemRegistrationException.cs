/*
 * Signals a failed payment system registration, with a formatted message or a message plus inner
 * exception.
 */
using System;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Exceptions
{
    /// <summary>
    /// Ошибка регистрации платежной системы.
    /// </summary>
    [Serializable]
    public class PaymentSystemRegistrationException : FrontApiException
    {
        public PaymentSystemRegistrationException()
        {
        }
        
        /// <summary>
        /// Formats here and passes a finished string to the base; a lone string also lands here
        /// with an empty args array, so literal braces in it throw FormatException.
        /// </summary>
        public PaymentSystemRegistrationException(string messageFormat, params object[] args) : base(string.Format(messageFormat, args))
        {
        }

        public PaymentSystemRegistrationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Private, so no derived class can chain to it when deserializing.
        /// </summary>
        private PaymentSystemRegistrationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
