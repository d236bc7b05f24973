using System;
using Brarovo.Front.Api.V4.Data.Common;

namespace Brarovo.Front.Api.V4.Editors.Stubs
{
    /// <summary>
    /// Заглушка, содержащая <see cref="Guid"/> сущности.
    /// </summary>
    [Serializable]
    public abstract class ExistingEntityStub : IExistingEntityStub
    {
        private readonly Guid entityId;
        private readonly int? version;
        
        /// <summary>
        /// Конструктор заглушки существующей сущности.
        /// </summary>
        /// <param name="entity">Id сущности, находящейся в движке</param>
        protected ExistingEntityStub(IEntity entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");
            entityId = entity.Id;
            // Entities that are not versioned leave version as null, so no version check is
            // possible for them.
            var versionedEntity = entity as IVersionedEntity;
            if (versionedEntity != null)
            {
                version = versionedEntity.Revision;
            }
        }

        /// <summary>
        /// Идентификатор сущности
        /// </summary>
        public Guid Id
        {
            get { return entityId; }
        }

        /// <summary>
        /// Ревизия изменяемой сущности. Используется для предотвращения одновременного изменения одной сущности из разных контекстов.
        /// </summary>
        public int? Version
        {
            get { return version; }
        }
    }
}
