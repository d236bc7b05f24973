/*
 * Serializable stub for an existing delivery order, built by passing the IDeliveryOrder entity
 * unchanged to the ExistingEntityStub constructor.
 */
using System;
using Brarovo.Front.Api.V4.Data.Orders;

namespace Brarovo.Front.Api.V4.Editors.Stubs
{
    [Serializable]
    public sealed class ExistingDeliveryOrderStub : ExistingEntityStub, IExistingDeliveryOrderStub
    {
        public ExistingDeliveryOrderStub(IDeliveryOrder entity)
            : base(entity)
        {
        }
    }
}
