/*
 * Serializable stub for an existing order item product that also keeps a stub of the order
 * containing it.
 */
using System;
using Brarovo.Front.Api.V4.Data.Orders;

namespace Brarovo.Front.Api.V4.Editors.Stubs
{
    [Serializable]
    public sealed class ExistingOrderItemProductStub : ExistingEntityStub, IExistingOrderItemProductStub
    {
        public ExistingOrderItemProductStub(IOrderItemProduct entity)
            : base(entity)
        {
            // The order stub is taken once here, and the private setter stops it being replaced
            // from outside.
            Order = entity.Order.ToEntityStub();
        }

        public IExistingOrderStub Order { get; private set; }
    }
}
