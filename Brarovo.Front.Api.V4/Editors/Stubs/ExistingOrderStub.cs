/*
 * Serializable stub for an existing order, built by handing the IOrder entity to
 * ExistingEntityStub.
 */
using System;
using Brarovo.Front.Api.V4.Data.Orders;

namespace Brarovo.Front.Api.V4.Editors.Stubs
{
    [Serializable]
    public sealed class ExistingOrderStub : ExistingEntityStub, IExistingOrderStub
    {
        public ExistingOrderStub(IOrder entity)
            : base(entity)
        {
        }
    }
}
