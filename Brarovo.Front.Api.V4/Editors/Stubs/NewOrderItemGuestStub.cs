/*
 * Serializable stub for an order guest not yet saved, identified by session and action numbers
 * passed unchanged to NewEntityStub.
 */
using System;
using Brarovo.Front.Api.V4.Data.Common;
using Brarovo.Front.Api.V4.Data.Orders;

namespace Brarovo.Front.Api.V4.Editors.Stubs
{
    [Serializable]
    public sealed class NewOrderItemGuestStub : NewEntityStub, INewOrderItemGuestStub
    {
        public NewOrderItemGuestStub(int sessionNumber, int actionNumber) : base(sessionNumber, actionNumber)
        {
        }
    }
}
