using System;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Exceptions
{
    /// <summary>
    /// Ошибка отмены действия в процессе платежа или возврата.
    /// </summary>
    [Serializable]
    public sealed class PaymentActionCancelledException : FrontApiException
    {
        /// <summary>
        /// Создает новое исключение отмены действия в процессе платежа или возврата.
        /// </summary>
        public PaymentActionCancelledException()
        {
        }

        private PaymentActionCancelledException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
