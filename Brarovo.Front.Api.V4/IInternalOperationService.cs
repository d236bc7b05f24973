using System;
using System.Security.Permissions;
using Brarovo.Front.Api.V4.Data.DataTransferObjects;

namespace Brarovo.Front.Api.V4
{
    /// <summary>
    /// Host operations for sending delivery SMS, reading the server address and registering a
    /// delivery terminal.
    /// </summary>
    public interface IInternalOperationService
    {
        /// <summary>
        /// Отправляет смс по доставке.
        /// </summary>
        /// <param name="phone">Номер телефона для отправки</param>
        /// <param name="message">Сообщение для отправки</param>
        /// <param name="deliveryNumber">Номер доставки</param>
        /// <param name="orderNumber">Номер заказа</param>
        SmsSendingResultDto SendDeliverySms(string phone, string message, int deliveryNumber, int orderNumber);

        /// <summary>
        /// Возвращает адрес сервера.
        /// </summary>
        string GetServerUrl();

        /// <summary>
        /// Registers the delivery terminal with the given id with the host.
        /// </summary>
        void RegisterDeliveryTerminal(Guid deliveryTerminalId);
    }
}
