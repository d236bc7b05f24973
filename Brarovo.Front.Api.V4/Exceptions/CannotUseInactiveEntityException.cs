/*
 * Signals use of an inactive entity; a Guid and a message are both required and go unchanged to
 * the base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Exceptions
{
    /// <summary>
    /// Ошибка возникающая при попытке использовать неактивные сущности.
    /// </summary>
    [Serializable]
    public sealed class CannotUseInactiveEntityException : EntityUsingException
    {
        public CannotUseInactiveEntityException(Guid entityId, string message) 
            : base(entityId, message)
        {
        }

        /// <summary>
        /// Reached only when the exception is rebuilt from a stream.
        /// </summary>
        private CannotUseInactiveEntityException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
