/*
 * Serializable stub for an order item modifier not yet saved, identified by session and action
 * numbers passed to NewEntityStub.
 */
using System;
using Brarovo.Front.Api.V4.Data.Common;
using Brarovo.Front.Api.V4.Data.Orders;

namespace Brarovo.Front.Api.V4.Editors.Stubs
{
    [Serializable]
    public sealed class NewOrderItemModifierStub : NewEntityStub, INewOrderItemModifierStub
    {
        public NewOrderItemModifierStub(int sessionNumber, int actionNumber) : base(sessionNumber, actionNumber)
        {
        }
    }
}
