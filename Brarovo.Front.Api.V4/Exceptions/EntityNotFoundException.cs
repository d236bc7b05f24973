/*
 * Signals that an entity with a given Guid does not exist; the Guid is passed to the base along
 * with the message.
 */
using System;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Exceptions
{
    /// <summary>
    /// Ошибка, возникающая при попытке изменения или использования удалённой сущности.
    /// </summary>
    [Serializable]
    public sealed class EntityNotFoundException : EntityUsingException
    {
        /// <summary>
        /// Uses the short type name, so type Order gives "Order with id &lt;id&gt; not found.";
        /// entityType must not be null.
        /// </summary>
        public EntityNotFoundException(Guid entityId, Type entityType) : base(entityId, "{0} with id {1} not found.", entityType.Name, entityId)
        {
        }

        public EntityNotFoundException(Guid entityId, string messageFormat, params object[] args) : base(entityId, messageFormat, args)
        {
        }

        private EntityNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
