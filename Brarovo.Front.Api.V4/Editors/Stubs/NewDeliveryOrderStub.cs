/*
 * Serializable stub for a delivery order not yet saved, identified by session and action numbers
 * passed unchanged to NewEntityStub.
 */
using System;
using Brarovo.Front.Api.V4.Data.Common;
using Brarovo.Front.Api.V4.Data.Orders;

namespace Brarovo.Front.Api.V4.Editors.Stubs
{
    [Serializable]
    public sealed class NewDeliveryOrderStub : NewEntityStub, INewDeliveryOrderStub
    {
        public NewDeliveryOrderStub(int sessionNumber, int actionNumber) : base(sessionNumber, actionNumber)
        {
        }
    }
}
