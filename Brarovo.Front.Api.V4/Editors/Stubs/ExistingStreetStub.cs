/*
 * Serializable stub for an existing street, built by passing the IStreet entity unchanged to
 * ExistingEntityStub.
 */
using System;
using Brarovo.Front.Api.V4.Data.Brd;
using Brarovo.Front.Api.V4.Data.Common;

namespace Brarovo.Front.Api.V4.Editors.Stubs
{
    [Serializable]
    public sealed class ExistingStreetStub : ExistingEntityStub, IExistingStreetStub
    {
        public ExistingStreetStub(IStreet entity)
            : base(entity)
        {
        }
    }
}
