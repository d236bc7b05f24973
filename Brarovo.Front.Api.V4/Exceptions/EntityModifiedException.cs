/*
 * Signals that a versioned entity changed after its stub was made, recording in the message the
 * stub's runtime type, the version it held and the current one.
 */
using System;
using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Editors.Stubs;

namespace Brarovo.Front.Api.V4.Exceptions
{
    /// <summary>
    /// Ошибка, возникающая при попытке сохранения сущности, которая успела быть изменена со времени создания заглушки сущности.
    /// </summary>
    [Serializable]
    public sealed class EntityModifiedException : EntityUsingException
    {
        /// <summary>
        /// Example: expected 3 and actual 5 give "... Expected version: 3, actual version: 5."; a
        /// null Version formats as an empty string.
        /// </summary>
        private const string ErrorMessageFormat = "Versioned entity {0} was modified before actions execution. Expected version: {1}, actual version: {2}.";

        /// <summary>
        /// modifiedEntity must not be null, since its Id, type and Version are read while building
        /// the base arguments.
        /// </summary>
        public EntityModifiedException(ExistingEntityStub modifiedEntity, int actualVersion)
            : base(
                  modifiedEntity.Id,
                  string.Format(ErrorMessageFormat, modifiedEntity.GetType().FullName, modifiedEntity.Version, actualVersion))
        {
        }

        private EntityModifiedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
