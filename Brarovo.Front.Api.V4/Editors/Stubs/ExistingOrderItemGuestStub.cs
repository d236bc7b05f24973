/*
 * Serializable stub for an existing order guest that also keeps a stub of the guest's order.
 */
using System;
using Brarovo.Front.Api.V4.Data.Orders;

namespace Brarovo.Front.Api.V4.Editors.Stubs
{
    [Serializable]
    public sealed class ExistingOrderItemGuestStub : ExistingEntityStub, IExistingOrderItemGuestStub
    {
        public ExistingOrderItemGuestStub(IOrderItemGuest entity)
            : base(entity)
        {
            // The order stub is taken once here, and the private setter stops it being replaced
            // from outside.
            Order = entity.Order.ToEntityStub();
        }

        public IExistingOrderStub Order { get; private set; }
    }
}
