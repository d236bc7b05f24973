/*
 * Extension methods that fetch the modifiers assigned to an order item product, either the full
 * list or a single one by Guid. Each call forwards the item, and the id when one is given, to the
 * matching IOperationService method and returns the result unchanged. The Get and TryGet variants
 * differ only in which service method they call.
 */
using System;
using System.Collections.Generic;

namespace Brarovo.Front.Api.V4.Data.Orders
{
    public static class OrderItemProductExtensions
    {
        public static List<IOrderItemModifier> GetAssignedModifiers(this IOrderItemProduct orderItemProduct, IOperationService operationService)
        {
            return operationService.GetAssignedModifiersByOrderItemProduct(orderItemProduct);
        }

        public static List<IOrderItemModifier> TryGetAssignedModifiers(this IOrderItemProduct orderItemProduct, IOperationService operationService)
        {
            return operationService.TryGetAssignedModifiersByOrderItemProduct(orderItemProduct);
        }

        public static IOrderItemModifier GetAssignedModifier(this IOrderItemProduct orderItemProduct, IOperationService operationService, Guid id)
        {
            return operationService.GetAssignedModifierByOrderItemProduct(orderItemProduct, id);
        }

        public static IOrderItemModifier TryGetAssignedModifier(this IOrderItemProduct orderItemProduct, IOperationService operationService, Guid id)
        {
            return operationService.TryGetAssignedModifierByOrderItemProduct(orderItemProduct, id);
        }
    }
}
