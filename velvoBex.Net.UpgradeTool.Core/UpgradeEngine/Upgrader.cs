/*
 * Runs the upgrade pipeline over a batch of entities. Upgrade checks its arguments, loads the
 * rules that apply from the start point through UpgradeRulesInfo, and passes each entity through
 * every loaded rule in list order. Update rules rewrite the entity's XML and may change its type,
 * and a delete rule that fires ends that entity's pass and records its id. The outcomes are
 * gathered into updated entities and deleted ids. Any unexpected exception except out-of-memory or
 * thread abort makes the whole batch a failed UpgradeResult. GetMaxUpgradeRuleNumber loads the
 * rules from rule number 0 only to report their highest number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using velvoBex.Net.UpgradeTool.Core.Entities;
using velvoBex.Net.UpgradeTool.Core.UpgradeRules;
using Brarovo.Framework.Common;
using Brarovo.Framework.Common.Log;
using log4net;

namespace velvoBex.Net.UpgradeTool.Core.UpgradeEngine
{
    /// <summary>
    /// Обновлятор данных
    /// </summary>
    public static class Upgrader
    {
        /// <summary>
        /// Возвращает номер последнего правила, которое может быть применено
        /// </summary>
        /// <param name="log">Логгер</param>
        /// <returns>Номер последнего правила, которое может быть применено</returns>
        /// <exception cref="ArgumentNullException"><paramref name="log"/> == null</exception>
        public static int GetMaxUpgradeRuleNumber(ILog log)
        {
            if (log == null)
            {
                throw new ArgumentNullException("log");
            }

            log.Info("Start getting max upgrade rule number");

            // With a rule-number start point of 0, only numbered rules with Number above 0 survive
            // filtering, and MaxUpgradeRuleNumber throws InvalidOperationException if that leaves
            // no rules.
            var maxUpgradeRuleNumber = LoadUpgradeRules(log, new UpgradeStartPoint(0)).MaxUpgradeRuleNumber;
            log.InfoFormat("Getting max upgrade rule number completed, max upgrade rule number is {0}", maxUpgradeRuleNumber);
            return maxUpgradeRuleNumber;
        }

        /// <summary>
        /// Обновляет данные во фронтовых сущностях согласно правилам обновления.
        /// </summary>
        /// <param name="entities">Сущности, которые нужно обновить</param>
        /// <param name="startPoint">Стартовая точка обновления сущностей</param>
        /// <param name="log">Логгер</param>
        /// <returns>Результат выполнения обновления</returns>
        /// <exception cref="ArgumentNullException"><paramref name="entities"/> == null</exception>
        /// <exception cref="ArgumentNullException"><paramref name="startPoint"/> == null</exception>
        /// <exception cref="ArgumentNullException"><paramref name="log"/> == null</exception>
        public static UpgradeResult Upgrade(IReadOnlyCollection<Entity> entities, UpgradeStartPoint startPoint, ILog log)
        {
            if (entities == null)
            {
                throw new ArgumentNullException("entities");
            }

            if (startPoint == null)
            {
                throw new ArgumentNullException("startPoint");
            }

            if (log == null)
            {
                throw new ArgumentNullException("log");
            }

            log.InfoFormat("Start upgrade front entities from {0}", startPoint);

            var upgradeRulesInfo = LoadUpgradeRules(log, startPoint);
            // When nothing is left to apply, the entities are not touched and both result
            // collections are empty. The reported number comes from a second full rule load from
            // rule 0, not from the empty filtered set.
            if (upgradeRulesInfo.IsEmpty)
            {
                log.InfoFormat("Upgrade front entities completed");
                return UpgradeResult.CreateSuccessfulResult(GetMaxUpgradeRuleNumber(log), new Entity[0], new Guid[0]);
            }

            // With rules present but no entities, the result still reports the highest rule number
            // among the filtered rules, so a caller can record that point as reached.
            if (entities.IsEmpty())
            {
                log.InfoFormat("Upgrade front entities completed");
                return UpgradeResult.CreateSuccessfulResult(upgradeRulesInfo.MaxUpgradeRuleNumber, new Entity[0], new Guid[0]);
            }

            // A null Pair means some entity failed. The result then carries no entities at all,
            // not even those that were upgraded before the failure.
            var upgradeResult = ApplyRulesForEntities(entities, upgradeRulesInfo, log);
            if (!upgradeResult.HasValue)
            {
                log.InfoFormat("Failed to upgrade front enities");
                return UpgradeResult.CreateFailedResult();
            }

            log.InfoFormat("Upgrade for front entites completed");
            return UpgradeResult.CreateSuccessfulResult(
                upgradeRulesInfo.MaxUpgradeRuleNumber,
                upgradeResult.Value.First,
                upgradeResult.Value.Second);
        }

        private static UpgradeRulesInfo LoadUpgradeRules(ILog log, UpgradeStartPoint startPoint)
        {
            log.InfoFormat("Start loading upgrade rules from {0}", startPoint);

            var upgradeRulesInfo = UpgradeRulesInfo.Create(startPoint, log);
            if (upgradeRulesInfo.IsEmpty)
            {
                log.InfoFormat("Upgrade rules loading from {0} completed, 0 upgrade rules loaded, nothing to apply", startPoint);
            }
            else
            {
                log.InfoFormat("Upgrade rules loading from {0} completed, {1} upgrade rules loaded", startPoint, upgradeRulesInfo.Rules.Count);
            }

            return upgradeRulesInfo;
        }

        /// <summary>
        /// Returns the updated entities and deleted ids as one Pair, or null if any exception other
        /// than OutOfMemoryException or ThreadAbortException escapes. One failing entity therefore
        /// fails the whole batch. The first loop only builds a trace dump of every entity before
        /// any rule runs.
        /// </summary>
        private static Pair<List<Entity>, List<Guid>>? ApplyRulesForEntities(IReadOnlyCollection<Entity> entities, UpgradeRulesInfo rules, ILog log)
        {
            log.Info("Start upgrade entities by upgrade rules");

            try
            {
                var sb = new StringBuilder();
                sb.AppendLine("List of entities before upgrade:");
                foreach (var entity in entities)
                {
                    sb.AppendLine(string.Format("ID={0}, Type={1}, Xml={2}", entity.Id, entity.Type, entity.XmlText));
                }

                log.Trace(sb.ToString());

                var updatedEntities = new List<Entity>();
                var deletedEntityIds = new List<Guid>();

                foreach (var entity in entities)
                {
                    // A Left result holds the upgraded Entity and goes to updatedEntities. A Right
                    // result holds the Guid of an entity a delete rule removed and goes to
                    // deletedEntityIds. Each input entity ends up in exactly one of the two lists.
                    ApplyRulesForEntity(entity, rules, log)
                        .Case(updatedEntities.Add, deletedEntityIds.Add);
                }

                log.Info("Upgrade entities by upgrade rules completed");

                return Tuples.Pair(updatedEntities, deletedEntityIds);
            }
            catch (Exception exc)
            {
                log.Fatal("Failed to upgrade entities by upgrade rules, unexpected error occurred", exc);

                // These two are rethrown after logging rather than turned into a failed result.
                // Every other exception, including an invalid cast of a rule, becomes null here.
                if (exc is OutOfMemoryException || exc is ThreadAbortException)
                {
                    throw;
                }

                return null;
            }
        }

        /// <summary>
        /// Runs the whole rule list over one entity. The state carried from rule to rule is
        /// entityForRule, the latest upgraded version. For example, if rule A changes type X to
        /// type Y, a later rule whose SourceTypes contains only Y then applies, and one that
        /// expects only X is skipped. applyingRulesCount counts only rules whose source types
        /// matched.
        /// </summary>
        private static Either<Entity, Guid> ApplyRulesForEntity(Entity sourceEntity, UpgradeRulesInfo rules, ILog log)
        {
            log.DebugFormat("Start upgrade entity of type '{0}' with id {1}", sourceEntity.Type, sourceEntity.Id);

            var entityForRule = sourceEntity;
            var applyingRulesCount = 0;
            foreach (var rule in rules.Rules)
            {
                // Applicability is checked against the current type, which earlier update rules
                // may have changed, not against the source entity's original type.
                if (!rule.SourceTypes.Contains(entityForRule.Type))
                {
                    log.DebugFormat("Upgrade rule '{0}' is not applicable for entity of type '{1}'", rule.GetType(), entityForRule.Type);
                    continue;
                }

                ++applyingRulesCount;

                // A matching rule that is not an IUpdateRule is cast to IDeleteRule. If that cast
                // fails, the exception reaches the catch in ApplyRulesForEntities and fails the
                // batch.
                var updateRule = rule as IUpdateRule;
                if (updateRule != null)
                {
                    entityForRule = ApplyRuleForEntity(entityForRule, updateRule, log);
                    continue;
                }

                if (ShouldDeleteEntity(entityForRule, (IDeleteRule)rule, log))
                {
                    log.DebugFormat("Entity {0} upgrade halted, {1} upgrade rules applied", entityForRule.Id, applyingRulesCount);
                    // Returning here skips every later rule. The id comes from entityForRule,
                    // which still carries the source id because the Entity constructor is given
                    // the previous entity.
                    return Either<Entity, Guid>.CreateRight(entityForRule.Id);
                }
            }

            log.DebugFormat("Entity {0} upgrade completed, {1} upgrade rules applied", entityForRule.Id, applyingRulesCount);
            return Either<Entity, Guid>.CreateLeft(entityForRule);
        }

        /// <summary>
        /// Passes the XML from GetCopyOfXml to rule.Apply, which may modify it and returns the
        /// resulting type. A new Entity is then built from the previous entity, that type and the
        /// same XML object.
        /// </summary>
        private static Entity ApplyRuleForEntity(Entity sourceEntity, IUpdateRule rule, ILog log)
        {
            log.DebugFormat("Start upgrade entity of type '{0}' with id {1} by upgrade rule '{2}'", sourceEntity.Type, sourceEntity.Id, rule.GetType());

            log.TraceFormat("Xml for entity {0} before upgrade:{1}{2}", sourceEntity.Id, Environment.NewLine, sourceEntity.XmlText);

            var entityXml = sourceEntity.GetCopyOfXml();
            var updatedEntityType = rule.Apply(entityXml, sourceEntity.Type);
            var updatedEntity = new Entity(sourceEntity, updatedEntityType, entityXml);
            if (updatedEntity.Type != sourceEntity.Type)
            {
                log.DebugFormat("Entity {0} upgraded, entity type changed to '{1}'", updatedEntity.Id, updatedEntity.Type);
            }
            else
            {
                log.DebugFormat("Entity {0} upgraded, entity type not changed", updatedEntity.Id);
            }

            log.TraceFormat("Xml for entity {0} after upgrade:{1}{2}", updatedEntity.Id, Environment.NewLine, updatedEntity.XmlText);

            return updatedEntity;
        }

        /// <summary>
        /// Gives the delete rule the XML from GetCopyOfXml, not the entity's own, and returns only
        /// the rule's decision. The entity itself is not changed here.
        /// </summary>
        private static bool ShouldDeleteEntity(Entity sourceEntity, IDeleteRule rule, ILog log)
        {
            log.DebugFormat("Checking delete condition for entity of type '{0}' with id {1} by delete rule '{2}'", sourceEntity.Type, sourceEntity.Id, rule.GetType());

            log.TraceFormat("Xml for entity {0} before checking:{1}{2}", sourceEntity.Id, Environment.NewLine, sourceEntity.XmlText);

            var entityXml = sourceEntity.GetCopyOfXml();
            var shouldDelete = rule.ShouldDelete(entityXml, sourceEntity.Type);

            log.DebugFormat("Entity {0} of type '{1}' {2} be deleted", sourceEntity.Id, sourceEntity.Type, shouldDelete ? "will" : "won't");

            return shouldDelete;
        }
    }
}
