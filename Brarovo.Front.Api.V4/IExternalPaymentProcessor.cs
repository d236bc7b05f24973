/*
 * Contract for a plugin-side payment system that is identified by a key and a display name. It is
 * called to collect data, to pay, to cancel a payment in an emergency, to return a payment and to
 * react when a payment is added to an order.
 */
using System;
using System.Security.Permissions;
using Brarovo.Front.Api.V4.Data.Orders;
using Brarovo.Front.Api.V4.Data.Organization;
using Brarovo.Front.Api.V4.Data.Payments;
using Brarovo.Front.Api.V4.Data.Security;
using Brarovo.Front.Api.V4.UI;

namespace Brarovo.Front.Api.V4
{
    public interface IExternalPaymentProcessor
    {
        string PaymentSystemKey { get; }
        string PaymentSystemName { get; }

        void CollectData(Guid orderId, Guid paymentTypeId, IUser cashier, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context, IProgressBar progressBar);
        /// <summary>
        /// Pay, EmergencyCancelPayment and ReturnPayment share one signature: a sum, a nullable
        /// order id, the payment type and a transaction id. CollectData differs, because its order
        /// id is required.
        /// </summary>
        void Pay(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, IUser cashier, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context, IProgressBar progressBar);
        void EmergencyCancelPayment(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, IUser cashier, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context, IProgressBar progressBar);
        void ReturnPayment(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, IUser cashier, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context, IProgressBar progressBar);

        void OnPaymentAdded(IOrder order, IPaymentItem paymentItem, IUser cashier, IOperationService operationService, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context, IProgressBar progressBar);
    }
}
