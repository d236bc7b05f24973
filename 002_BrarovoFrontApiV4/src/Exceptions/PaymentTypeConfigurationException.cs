using System;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Exceptions
{
    /// <summary>
    /// Исключение, возникающее, если Id типа оплаты используемого в платежной системе не найдено,
    /// или найдено, но не может быть использовано для безналичной оплаты по карте.
    /// </summary>
    [Serializable]
    public sealed class PaymentTypeConfigurationException : FrontApiException
    {
        private readonly Guid paymentTypeId;

        /// <summary>
        /// Создает исключение, возникающее, если Id типа оплаты используемого в платежной системе не найдено,
        /// или найдено, но не может быть использовано для безналичной оплаты по карте.
        /// </summary>
        public PaymentTypeConfigurationException(Guid paymentTypeId, string message) : base(message)
        {
            this.paymentTypeId = paymentTypeId;
        }

        /// <summary>
        /// The payment type id is not restored on deserialization and reads as Guid.Empty
        /// afterwards.
        /// </summary>
        private PaymentTypeConfigurationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Идентификатор типа оплаты.
        /// </summary>
        public Guid PaymentTypeId
        {
            get { return paymentTypeId; }
        }
    }
}
