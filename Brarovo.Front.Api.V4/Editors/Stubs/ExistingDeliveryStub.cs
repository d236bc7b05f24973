/*
 * Serializable stub for an existing delivery, built by handing the IDelivery entity to
 * ExistingEntityStub.
 */
using System;
using Brarovo.Front.Api.V4.Data.Brd;

namespace Brarovo.Front.Api.V4.Editors.Stubs
{
    [Serializable]
    public sealed class ExistingDeliveryStub : ExistingEntityStub, IExistingDeliveryStub
    {
        public ExistingDeliveryStub(IDelivery entity) : base(entity)
        {
        }
    }
}
