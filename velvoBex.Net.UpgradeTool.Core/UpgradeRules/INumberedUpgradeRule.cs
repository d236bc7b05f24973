namespace velvoBex.Net.UpgradeTool.Core.UpgradeRules
{
    internal interface INumberedUpgradeRule : IUpgradeRule
    {
        /// <summary>
        /// Only rules numbered above a rule-number start are applied.
        /// </summary>
        int Number { get; }
    }
}
