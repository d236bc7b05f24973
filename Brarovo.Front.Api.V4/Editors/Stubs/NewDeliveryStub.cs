/*
 * Serializable stub for a delivery not yet saved, identified by session and action numbers passed
 * unchanged to NewEntityStub.
 */
using System;
using Brarovo.Front.Api.V4.Data.Brd;
using Brarovo.Front.Api.V4.Data.Common;

namespace Brarovo.Front.Api.V4.Editors.Stubs
{
    [Serializable]
    public sealed class NewDeliveryStub : NewEntityStub, INewDeliveryStub
    {
        public NewDeliveryStub(int sessionNumber, int actionNumber) : base(sessionNumber, actionNumber)
        {
        }
    }
}
