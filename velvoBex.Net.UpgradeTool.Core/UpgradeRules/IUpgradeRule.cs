namespace velvoBex.Net.UpgradeTool.Core.UpgradeRules
{
    /// <summary> Rule applied to entities whose type is one of <see cref="SourceTypes"/>.</summary>
    internal interface IUpgradeRule
    {
        string[] SourceTypes { get; }
    }
}
