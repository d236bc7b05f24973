using System;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Exceptions
{
    /// <summary>
    /// Ошибка неудачного действия в процессе платежа или возврата.
    /// </summary>
    [Serializable]
    public sealed class PaymentActionFailedException : FrontApiException
    {
        /// <summary>
        /// Создает новое исключение неудачного действия в процессе платежа или возврата.
        /// </summary>
        public PaymentActionFailedException()
        {
        }

        public PaymentActionFailedException(string message) : base(message)
        {
        }

        private PaymentActionFailedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
