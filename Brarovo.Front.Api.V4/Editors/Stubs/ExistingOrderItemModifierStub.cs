/*
 * Serializable stub for an existing order item modifier that also holds a stub of the product item
 * it belongs to.
 */
using System;
using Brarovo.Front.Api.V4.Data.Orders;

namespace Brarovo.Front.Api.V4.Editors.Stubs
{
    [Serializable]
    public sealed class ExistingOrderItemModifierStub : ExistingEntityStub, IExistingOrderItemModifierStub
    {
        public ExistingOrderItemModifierStub(IOrderItemModifier entity)
            : base(entity)
        {
            // This is built once from entity.OrderItemProduct, and the private setter keeps it
            // fixed afterwards.
            OrderItemProduct = entity.OrderItemProduct.ToEntityStub();
        }

        public IExistingOrderItemProductStub OrderItemProduct { get; private set; }
    }
}
