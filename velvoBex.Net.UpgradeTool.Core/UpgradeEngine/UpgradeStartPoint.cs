using System;
using velvoBex.Net.UpgradeTool.Core.VersionInfo;

namespace velvoBex.Net.UpgradeTool.Core.UpgradeEngine
{
    /// <summary> Указывает в какую точку производится обновление</summary>
    public sealed class UpgradeStartPoint
    {
        /// <summary>
        /// Exactly one start mode is set: a non-null version, or else a rule number with version
        /// left null.
        /// </summary>
        private readonly BraratroVersion version;
        private readonly int ruleNumber;

        /// <summary> Создает экземпляр <see cref="UpgradeStartPoint"/> с определённой версией</summary>
        /// <param name="version"><see cref="BraratroVersion"/> версия, к которой привести сущности</param>
        /// <exception cref="ArgumentNullException"><paramref name="version"/> равен null</exception>
        public UpgradeStartPoint(BraratroVersion version)
        {
            if (version == null)
            {
                throw new ArgumentNullException("version");
            }

            this.version = version;
        }

        /// <summary> Создает экземпляр <see cref="UpgradeStartPoint"/> с определённым номером правила обновления</summary>
        /// <param name="ruleNumber">Номер правила обновления, сущности будут обновлены до него включительно</param>
        /// <exception cref="ArgumentOutOfRangeException">Значение параметра <paramref name="ruleNumber"/> меньше нуля</exception>
        public UpgradeStartPoint(int ruleNumber)
        {
            // Zero is allowed and means starting before every numbered rule, since filtering keeps
            // numbers strictly above it.
            if (ruleNumber < 0)
            {
                throw new ArgumentOutOfRangeException(
                    "ruleNumber",
                    ruleNumber,
                    "ruleNumber must be greater or equal to zero");
            }

            this.ruleNumber = ruleNumber;
        }

        internal BraratroVersion Version
        {
            get
            {
                if (!HasVersion)
                {
                    throw new InvalidOperationException();
                }

                return version;
            }
        }

        internal int RuleNumber
        {
            get
            {
                if (!HasRuleNumber)
                {
                    throw new InvalidOperationException();
                }

                return ruleNumber;
            }
        }

        /// <summary>
        /// Derived only from version being null, so an instance built from a rule number always
        /// reports HasRuleNumber and never HasVersion.
        /// </summary>
        internal bool HasRuleNumber
        {
            get { return version == null; }
        }

        internal bool HasVersion
        {
            get { return version != null; }
        }

        /// <summary>
        /// Строковое представление стартовой точки
        /// </summary>
        /// <returns>Строковое представление стартовой точки</returns>
        public override string ToString()
        {
            return version != null
                ? string.Format("version {0}", version)
                : string.Format("rule number {0}", ruleNumber);
        }
    }
}
