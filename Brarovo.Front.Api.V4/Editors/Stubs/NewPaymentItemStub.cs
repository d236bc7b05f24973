/*
 * Serializable stub for a payment item not yet saved, identified by session and action numbers
 * passed unchanged to NewEntityStub.
 */
using System;
using Brarovo.Front.Api.V4.Data.Common;
using Brarovo.Front.Api.V4.Data.Payments;

namespace Brarovo.Front.Api.V4.Editors.Stubs
{
    [Serializable]
    public sealed class NewPaymentItemStub : NewEntityStub, INewPaymentItemStub
    {
        public NewPaymentItemStub(int sessionNumber, int actionNumber) : base(sessionNumber, actionNumber)
        {
        }
    }
}
