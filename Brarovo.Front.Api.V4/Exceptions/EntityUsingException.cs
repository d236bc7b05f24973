/*
 * Wraps the Guid of an entity in an exception, kept in a readonly field that every constructor
 * sets and that the EntityId property only reads. Serialization writes the base data and then the
 * id under the key "EntityId"; the deserializing constructor reads that same key back, so the two
 * names must stay identical.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Brarovo.Front.Api.V4.Exceptions
{
    /// <summary>
    /// Исключение, возникающее при использовании сущности.
    /// </summary>
    [Serializable]
    public class EntityUsingException : FrontApiException
    {
        /// <summary>
        /// Идентификатор сущности
        /// </summary>
        private readonly Guid entityId;
        
        /// <summary>
        /// Only the id is stored here; no message or inner exception is handed to the base class.
        /// </summary>
        public EntityUsingException(Guid entityId)
        {
            this.entityId = entityId;
        }

        /// <summary>
        /// The message is formatted with string.Format, so a message without arguments must not
        /// contain braces.
        /// </summary>
        public EntityUsingException(Guid entityId, string messageFormat, params object[] args) : base(string.Format(messageFormat, args))
        {
            this.entityId = entityId;
        }
        
        public EntityUsingException(Guid entityId, string message, Exception innerException) : base(message, innerException)
        {
            this.entityId = entityId;
        }

        /// <summary>
        /// Protected rather than private because the class is not sealed, so serializable
        /// subclasses can chain to it.
        /// </summary>
        protected EntityUsingException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            entityId = (Guid)info.GetValue("EntityId", typeof(Guid));
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Boxed Guid; the deserializing constructor casts it back with (Guid).
            info.AddValue("EntityId", entityId);
        }

        /// <summary>
        /// Идентификатор сущности
        /// </summary>
        public Guid EntityId
        {
            get { return entityId; }
        }
    }
}
