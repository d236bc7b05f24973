/*
 * Signals that preliminary orders cannot be edited for now; a message is required and no inner
 * exception can be given.
 */
using System;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Exceptions
{
    /// <summary>
    /// Предварительные заказы временно недоступны (пока происходят автоматические предварительные заказы).
    /// </summary>
    [Serializable]
    public sealed class PreliminaryOrderEditTemporaryUnavailableException : FrontApiException
    {
        public PreliminaryOrderEditTemporaryUnavailableException(string message) : base(message)
        {
        }

        /// <summary>
        /// Used only on deserialization.
        /// </summary>
        private PreliminaryOrderEditTemporaryUnavailableException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
