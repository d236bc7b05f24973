/*
 * Serializable stub for a street not yet saved, identified by session and action numbers passed to
 * NewEntityStub.
 */
using System;
using Brarovo.Front.Api.V4.Data.Brd;
using Brarovo.Front.Api.V4.Data.Common;

namespace Brarovo.Front.Api.V4.Editors.Stubs
{
    [Serializable]
    public sealed class NewStreetStub : NewEntityStub, INewStreetStub
    {
        public NewStreetStub(int sessionNumber, int actionNumber) : base(sessionNumber, actionNumber)
        {
        }
    }
}
