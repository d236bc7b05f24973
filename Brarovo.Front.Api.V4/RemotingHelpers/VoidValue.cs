using System;

namespace Brarovo.Front.Api.V4.RemotingHelpers
{
    /// <summary>
    /// The value of a notification that carries no data (IObservable&lt;VoidValue&gt;).
    /// </summary>
    [Serializable]
    public struct VoidValue
    {
    }
}
