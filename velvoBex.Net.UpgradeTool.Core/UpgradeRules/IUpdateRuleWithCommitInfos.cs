using velvoBex.Net.UpgradeTool.Core.VersionInfo;

namespace velvoBex.Net.UpgradeTool.Core.UpgradeRules
{
    /// <summary>
    /// Applied when the start version lacks the listed commits.
    /// </summary>
    internal interface IUpdateRuleWithCommitInfos : IUpdateRule
    {
        UpgradeRuleCommits CommitInfos { get; }
    }
}
