/*
 * Plugin marker interface in the V5 namespace; its only member comes from IDisposable.
 */
using System;

namespace Brarovo.Front.Api.V5
{
    public interface IFrontPlugin : IDisposable
    {
    }
}
