using System.Collections.Generic;

namespace velvoBex.Net.UpgradeTool.Core.VersionInfo
{
    /// <summary> Commits of a rule: the trunk commit first, then its merges into other version lines.</summary>
    internal sealed class UpgradeRuleCommits
    {
        private readonly Commit[] commits;

        internal UpgradeRuleCommits(params Commit[] commits)
        {
            this.commits = commits;
        }

        internal Commit TrunkCommit
        {
            get { return commits[0]; }
        }

        internal IReadOnlyList<Commit> Commits
        {
            get { return commits; }
        }
    }
}
