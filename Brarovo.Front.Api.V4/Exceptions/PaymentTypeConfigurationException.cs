using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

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

        private PaymentTypeConfigurationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            paymentTypeId = (Guid)info.GetValue("PaymentTypeId", typeof(Guid));
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("PaymentTypeId", paymentTypeId);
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
