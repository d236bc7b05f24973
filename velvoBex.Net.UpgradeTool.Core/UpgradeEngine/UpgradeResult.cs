using System;
using System.Collections.Generic;
using velvoBex.Net.UpgradeTool.Core.Entities;

namespace velvoBex.Net.UpgradeTool.Core.UpgradeEngine
{
    /// <summary> Результат выполнения процедуры обновления</summary>
    public sealed class UpgradeResult
    {
        /// <summary>
        /// The failed result leaves every field at its default, so isSuccessful is false and the
        /// collections are null.
        /// </summary>
        private readonly bool isSuccessful;
        private readonly int currentUpgradeRuleNumber;
        private readonly IReadOnlyCollection<Entity> updatedEntities;
        private readonly IReadOnlyCollection<Guid> deletedEntityIds;

        /// <summary>
        /// Used only for a failed result; callers read IsSuccessful before the other properties,
        /// which throw when it is false.
        /// </summary>
        private UpgradeResult()
        {
        }

        private UpgradeResult(int currentUpgradeRuleNumber, IReadOnlyCollection<Entity> updatedEntities, IReadOnlyCollection<Guid> deletedEntityIds)
        {
            isSuccessful = true;
            this.currentUpgradeRuleNumber = currentUpgradeRuleNumber;
            this.updatedEntities = updatedEntities;
            this.deletedEntityIds = deletedEntityIds;
        }

        /// <summary> Создает экземпляр <see cref="UpgradeResult"/>, означающий неуспешное выполнение процедуры обновления</summary>
        /// <returns>Экземпляр <see cref="UpgradeResult"/>, означающий неуспешное выполнение процедуры обновления</returns>
        public static UpgradeResult CreateFailedResult()
        {
            return new UpgradeResult();
        }

        /// <summary> Создает экземпляр <see cref="UpgradeResult"/>, означающий успешное выполнение процедуры обновления</summary>
        /// <param name="currentUpgradeRuleNumber">Номер последнего правила, применённого при обновлении сущностей</param>
        /// <param name="updatedEntities">Обновлённые сущности</param>
        /// <param name="deletedEntityIds">Id удалённых сущностей</param>
        /// <returns>Экземпляр <see cref="UpgradeResult"/>, означающий успешное выполнение процедуры обновления</returns>
        /// <exception cref="ArgumentNullException">updatedEntities == null</exception>
        /// <exception cref="ArgumentNullException">deletedEntityIds == null</exception>
        /// <exception cref="ArgumentOutOfRangeException">currentUpgradeRuleNumber less than zero</exception>
        public static UpgradeResult CreateSuccessfulResult(
            int currentUpgradeRuleNumber,
            IReadOnlyCollection<Entity> updatedEntities,
            IReadOnlyCollection<Guid> deletedEntityIds)
        {
            if (updatedEntities == null)
            {
                throw new ArgumentNullException("updatedEntities");
            }

            if (deletedEntityIds == null)
            {
                throw new ArgumentNullException("deletedEntityIds");
            }

            // A zero rule number is allowed and stands for no numbered rule applied.
            if (currentUpgradeRuleNumber < 0)
            {
                throw new ArgumentOutOfRangeException(
                    "currentUpgradeRuleNumber",
                    currentUpgradeRuleNumber,
                    "currentUpgradeRuleNumber must be equal or greater than zero");
            }

            return new UpgradeResult(currentUpgradeRuleNumber, updatedEntities, deletedEntityIds);
        }

        /// <summary> Успешность выполнения процедуры обновления</summary>
        public bool IsSuccessful
        {
            get { return isSuccessful; }
        }

        /// <summary> Номер последнего правила, применённого при обновлении сущностей</summary>
        /// <exception cref="InvalidOperationException"><see cref="IsSuccessful"/> равно false</exception>
        public int CurrentUpgradeRuleNumber
        {
            // Guarded so a failed result never exposes the default zero as though it were a real
            // rule number.
            get
            {
                if (!isSuccessful)
                {
                    throw new InvalidOperationException();
                }

                return currentUpgradeRuleNumber;
            }
        }

        /// <summary> Обновлённые сущности</summary>
        /// <exception cref="InvalidOperationException"><see cref="IsSuccessful"/> равно false</exception>
        public IReadOnlyCollection<Entity> UpdatedEntities
        {
            get
            {
                if (!isSuccessful)
                {
                    throw new InvalidOperationException();
                }

                return updatedEntities;
            }
        }

        /// <summary> Id удалённых сущностей</summary>
        /// <exception cref="InvalidOperationException"><see cref="IsSuccessful"/> равно false</exception>
        public IReadOnlyCollection<Guid> DeletedEntityIds
        {
            get
            {
                if (!isSuccessful)
                {
                    throw new InvalidOperationException();
                }

                return deletedEntityIds;
            }
        }
    }
}
