/*
 * Serializable stub for an existing client, built by passing the client entity straight to
 * ExistingEntityStub.
 */
using System;
using Brarovo.Front.Api.V4.Data.Brd;

namespace Brarovo.Front.Api.V4.Editors.Stubs
{
    [Serializable]
    public sealed class ExistingClientStub : ExistingEntityStub, IExistingClientStub
    {
        public ExistingClientStub(IClient entity)
            : base(entity)
        {
        }
    }
}
