namespace velvoBex.Net.UpgradeTool.Core.UpgradeRules
{
    /// <summary>
    /// Applied by number, after the commit rules, for either kind of start point.
    /// </summary>
    internal interface IUpdateRuleWithNumber : IUpdateRule, INumberedUpgradeRule
    {
    }
}
