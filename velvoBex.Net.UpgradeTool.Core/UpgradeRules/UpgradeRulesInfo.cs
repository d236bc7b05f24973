/*
 * Finds, builds, orders and filters the upgrade rules for one start point. Create runs GetRules,
 * which finds rule types through UpgradeRulesLoader, instantiates them, and sorts them into two
 * groups. Rules with commit infos are sorted by trunk revision, and numbered rules by Number. The
 * list is then cut down to what lies after the start point. The result keeps this order: the rules
 * chosen by version come before the numbered rules. Upgrader applies the rules in exactly this
 * order, and uses MaxUpgradeRuleNumber as the point reached after an upgrade.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using velvoBex.Net.UpgradeTool.Core.Common;
using velvoBex.Net.UpgradeTool.Core.UpgradeEngine;
using velvoBex.Net.UpgradeTool.Core.VersionInfo;
using log4net;

namespace velvoBex.Net.UpgradeTool.Core.UpgradeRules
{
    internal sealed class UpgradeRulesInfo
    {
        /// <summary>
        /// Holds the final filtered list in application order. It is set once in the constructor
        /// and exposed read-only through Rules.
        /// </summary>
        private readonly List<IUpgradeRule> rules;

        internal static UpgradeRulesInfo Create(UpgradeStartPoint startPoint, ILog log)
        {
            if (startPoint == null)
            {
                throw new ArgumentNullException("startPoint");
            }

            if (log == null)
            {
                throw new ArgumentNullException("log");
            }

            return new UpgradeRulesInfo(GetRules(startPoint, log));
        }

        private UpgradeRulesInfo(List<IUpgradeRule> rules)
        {
            this.rules = rules;
        }

        internal IReadOnlyList<IUpgradeRule> Rules
        {
            get { return rules; }
        }

        /// <summary>
        /// Only INumberedUpgradeRule entries count here, and rules with commit infos are ignored.
        /// For example, with numbered rules 6 and 9 left, it returns 9. If the list holds only
        /// rules with commit infos, Max over an empty sequence throws InvalidOperationException.
        /// </summary>
        internal int MaxUpgradeRuleNumber
        {
            get
            {
                if (IsEmpty)
                {
                    throw new InvalidOperationException();
                }

                return rules.OfType<INumberedUpgradeRule>().Max(rule => rule.Number);
            }
        }

        internal bool IsEmpty
        {
            get { return rules.Count == 0; }
        }

        /// <summary>
        /// Returns an empty list without creating anything when no rule types are found or none
        /// could be instantiated, so filtering only runs on a non-empty set.
        /// </summary>
        private static List<IUpgradeRule> GetRules(UpgradeStartPoint startPoint, ILog log)
        {
            var typesOfRules = FindRuleTypes(log);
            if (typesOfRules.Count == 0)
            {
                return new List<IUpgradeRule>();
            }

            var allRules = CreateRules(typesOfRules, log);
            if (allRules.Count == 0)
            {
                return allRules;
            }

            return FilterRulesByVersionAndNumber(allRules, startPoint, log);
        }

        /// <summary>
        /// Logs the types found as a numbered list, counting from 1. For example, two types give
        /// lines "1. Full.Name" and "2. Other.Name" after the count.
        /// </summary>
        private static List<Type> FindRuleTypes(ILog log)
        {
            log.Info("Start upgrade rules search");
            var upgradeRuleTypes = UpgradeRulesLoader.GetUpgradeRuleTypes();
            var logMessageBuilder = new StringBuilder();
            logMessageBuilder.AppendFormat("Upgrade rules search completed, {0} rules found", upgradeRuleTypes.Count);
            if (upgradeRuleTypes.Count > 0)
            {
                logMessageBuilder.Append(":");

                for (var i = 0; i < upgradeRuleTypes.Count; i++)
                {
                    logMessageBuilder.AppendLine();
                    logMessageBuilder.AppendFormat("{0}. {1}", i + 1, upgradeRuleTypes[i].FullName);
                }
            }

            log.Info(logMessageBuilder.ToString());
            return upgradeRuleTypes;
        }

        /// <summary>
        /// A type whose construction throws UpgradeRuleCreateException is logged and skipped, so
        /// the created count can be lower than the type count. Any other exception propagates.
        /// </summary>
        private static List<IUpgradeRule> CreateRules(ICollection<Type> upgradeRuleTypes, ILog log)
        {
            log.InfoFormat("Start to create upgrade rules ({0} rules to create)", upgradeRuleTypes.Count);
            var upgradeRulesWithCommintInfos = new List<IUpdateRuleWithCommitInfos>();
            var rulesWithNumbers = new List<INumberedUpgradeRule>();
            foreach (var upgradeRuleType in upgradeRuleTypes)
            {
                log.DebugFormat("Creating upgrade rule from type '{0}'", upgradeRuleType);
                IUpgradeRule rule;
                try
                {
                    rule = UpgradeRulesLoader.CreateUpgradeRule(upgradeRuleType);
                }
                catch (UpgradeRuleCreateException exc)
                {
                    log.Error(string.Format("Failed to create upgrade rule from type '{0}'", upgradeRuleType), exc);
                    continue;
                }

                var ruleWithCommintInfos = rule as IUpdateRuleWithCommitInfos;
                if (ruleWithCommintInfos != null)
                {
                    log.DebugFormat(
                        "Upgrade rule from type '{0}' created - revision: {1}, source types: {2}",
                        upgradeRuleType,
                        ruleWithCommintInfos.CommitInfos.TrunkCommit.Revision,
                        ruleWithCommintInfos.SourceTypes.ToPrintString());
                    upgradeRulesWithCommintInfos.Add(ruleWithCommintInfos);
                }
                else
                {
                    // Each created rule must be either IUpdateRuleWithCommitInfos or
                    // INumberedUpgradeRule. Any other IUpgradeRule fails this cast with
                    // InvalidCastException, which this loop does not catch.
                    var ruleWithNumber = (INumberedUpgradeRule)rule;
                    log.DebugFormat("Upgrade rule from type '{0}' created - number: {1}, source types: {2}", upgradeRuleType, ruleWithNumber.Number, ruleWithNumber.SourceTypes.ToPrintString());
                    rulesWithNumbers.Add(ruleWithNumber);
                }
            }

            log.InfoFormat("Upgrade rules creation completed, {0} rules created", upgradeRulesWithCommintInfos.Count + rulesWithNumbers.Count);

            // Sorting ascending by revision and by Number fixes the application order. For
            // example, numbered rules 7, 3 and 5 run as 3, 5, 7.
            upgradeRulesWithCommintInfos.Sort((x, y) => x.CommitInfos.TrunkCommit.Revision.CompareTo(y.CommitInfos.TrunkCommit.Revision));
            rulesWithNumbers.Sort((x, y) => x.Number.CompareTo(y.Number));

            return upgradeRulesWithCommintInfos.Concat<IUpgradeRule>(rulesWithNumbers).ToList();
        }

        /// <summary>
        /// A version start point selects rules with commit infos through VersionTree, and the
        /// fromRuleNumber of 0 keeps every numbered rule with Number above 0. A rule-number start
        /// point selects no commit-info rules and keeps only numbered rules strictly above that
        /// number. For example, with start point 5 and rules 3, 5 and 7, only rule 7 remains,
        /// because rule 5 counts as already applied.
        /// </summary>
        private static List<IUpgradeRule> FilterRulesByVersionAndNumber(ICollection<IUpgradeRule> allRules, UpgradeStartPoint startPoint, ILog log)
        {
            log.InfoFormat("Start to filter upgrade rules (filtering {0}, {1} rules before filtering)", startPoint, allRules.Count);

            var rulesWithNumbers = allRules.OfType<INumberedUpgradeRule>().ToList();
            var rulesWithCommintInfos = allRules.OfType<IUpdateRuleWithCommitInfos>().ToList();

            var rulesWithVersions = startPoint.HasVersion
                ? new VersionTree(rulesWithCommintInfos).GetRules(startPoint.Version).ToList()
                : new List<IUpdateRuleWithCommitInfos>(0);

            var fromRuleNumber = startPoint.HasRuleNumber
                ? startPoint.RuleNumber
                : 0;
            var rulesWithNumbersAboveGiven = rulesWithNumbers.Where(rule => rule.Number > fromRuleNumber).ToList();

            var filteredUpgradeRules = rulesWithVersions.Concat<IUpgradeRule>(rulesWithNumbersAboveGiven).ToList();
            // The filtered-out count is the difference between the list sizes before and after
            // filtering. For example, with 10 rules before and 4 kept, it reports 6 filtered out.
            log.InfoFormat("Upgrade rules filtering completed, {0} rules filtered out, {1} rules remains", allRules.Count - filteredUpgradeRules.Count, filteredUpgradeRules.Count);
            return filteredUpgradeRules;
        }
    }
}
