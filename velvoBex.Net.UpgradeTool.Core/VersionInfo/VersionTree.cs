using System.Collections.Generic;
using System.Linq;
using velvoBex.Net.UpgradeTool.Core.UpgradeRules;

namespace velvoBex.Net.UpgradeTool.Core.VersionInfo
{
    /// <summary>
    /// Tells which commit-tied rules a version lacks. A version holds a rule when a commit of the rule on the
    /// version's own line is not newer than it; on a line the rule has no commit for, the trunk commit decides.
    /// </summary>
    internal sealed class VersionTree
    {
        private readonly IEnumerable<IUpdateRuleWithCommitInfos> rules;

        internal VersionTree(IEnumerable<IUpdateRuleWithCommitInfos> rules)
        {
            this.rules = rules;
        }

        internal IEnumerable<IUpdateRuleWithCommitInfos> GetRules(BraratroVersion fromVersion)
        {
            return rules.Where(rule => !Contains(fromVersion, rule.CommitInfos));
        }

        private static bool Contains(BraratroVersion version, UpgradeRuleCommits commits)
        {
            var commit = commits.Commits.FirstOrDefault(c => c.Version.IsSameLine(version)) ?? commits.TrunkCommit;
            return version.CompareTo(commit.Version) >= 0;
        }
    }
}
