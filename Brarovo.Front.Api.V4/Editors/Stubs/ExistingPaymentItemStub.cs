/*
 * Serializable stub for an existing payment item that also keeps a stub of the order it pays for.
 */
using System;
using Brarovo.Front.Api.V4.Data.Payments;

namespace Brarovo.Front.Api.V4.Editors.Stubs
{
    [Serializable]
    public sealed class ExistingPaymentItemStub : ExistingEntityStub, IExistingPaymentItemStub
    {
        public ExistingPaymentItemStub(IPaymentItem entity) : base(entity)
        {
            // This is set once from entity.Order, and the private setter keeps it fixed
            // afterwards.
            Order = entity.Order.ToEntityStub();
        }

        public IExistingOrderStub Order { get; private set; }
    }
}
