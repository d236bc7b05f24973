/*
 * Extension methods on an order for reading its guests, product items and payment items, either as
 * whole lists or one item at a time by Guid. Every method is a single forwarding call to
 * IOperationService with the order, plus the id where one is taken, and returns the service's
 * answer untouched. Each query exists as a Get and a TryGet pair mapped to separate service
 * methods, so the handling of an unknown order or id is decided by the service.
 */
using System;
using System.Collections.Generic;

namespace Brarovo.Front.Api.V4.Data.Orders
{
    public static class OrderExtensions
    {
        public static List<IOrderItemGuest> GetGuests(this IOrder order, IOperationService operationService)
        {
            return operationService.GetGuestsByOrder(order);
        }

        public static List<IOrderItemGuest> TryGetGuests(this IOrder order, IOperationService operationService)
        {
            return operationService.TryGetGuestsByOrder(order);
        }

        /// <summary>
        /// The id travels together with the order to GetGuestByOrder, and this method does no
        /// search of its own.
        /// </summary>
        public static IOrderItemGuest GetGuest(this IOrder order, IOperationService operationService, Guid id)
        {
            return operationService.GetGuestByOrder(order, id);
        }

        public static IOrderItemGuest TryGetGuest(this IOrder order, IOperationService operationService, Guid id)
        {
            return operationService.TryGetGuestByOrder(order, id);
        }

        public static List<IOrderItemProduct> GetProducts(this IOrder order, IOperationService operationService)
        {
            return operationService.GetProductsByOrder(order);
        }

        public static List<IOrderItemProduct> TryGetProducts(this IOrder order, IOperationService operationService)
        {
            return operationService.TryGetProductsByOrder(order);
        }

        public static IOrderItemProduct GetProduct(this IOrder order, IOperationService operationService, Guid id)
        {
            return operationService.GetProductByOrder(order, id);
        }

        public static IOrderItemProduct TryGetProduct(this IOrder order, IOperationService operationService, Guid id)
        {
            return operationService.TryGetProductByOrder(order, id);
        }

        /// <summary>
        /// Payments is resolved relative to the enclosing namespace, naming the payment item
        /// interface in the Payments data namespace.
        /// </summary>
        public static List<Payments.IPaymentItem> GetPayments(this IOrder order, IOperationService operationService)
        {
            return operationService.GetPaymentsByOrder(order);
        }

        public static List<Payments.IPaymentItem> TryGetPayments(this IOrder order, IOperationService operationService)
        {
            return operationService.TryGetPaymentsByOrder(order);
        }

        public static Payments.IPaymentItem GetPayment(this IOrder order, IOperationService operationService, Guid id)
        {
            return operationService.GetPaymentByOrder(order, id);
        }

        public static Payments.IPaymentItem TryGetPayment(this IOrder order, IOperationService operationService, Guid id)
        {
            return operationService.TryGetPaymentByOrder(order, id);
        }
    }
}
