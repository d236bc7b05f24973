using System.Xml.Linq;

namespace velvoBex.Net.UpgradeTool.Core.UpgradeRules
{
    internal interface IUpdateRule : IUpgradeRule
    {
        /// <summary> Changes the entity XML in place and returns the entity's type after the change.</summary>
        string Apply(XElement xml, string sourceType);
    }
}
