/*
 * Plugin marker interface in the V6 namespace, adding nothing beyond IDisposable.
 */
using System;

namespace Brarovo.Front.Api.V6
{
    public interface IFrontPlugin : IDisposable
    {
    }
}
