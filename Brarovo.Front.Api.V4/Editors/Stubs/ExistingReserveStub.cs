/*
 * Serializable stub for an existing reserve, built by handing the IReserve entity to
 * ExistingEntityStub.
 */
using System;
using Brarovo.Front.Api.V4.Data.Brd;

namespace Brarovo.Front.Api.V4.Editors.Stubs
{
    [Serializable]
    public sealed class ExistingReserveStub : ExistingEntityStub, IExistingReserveStub
    {
        public ExistingReserveStub(IReserve entity) : base(entity)
        {
        }
    }
}
