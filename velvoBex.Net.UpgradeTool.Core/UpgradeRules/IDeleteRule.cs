using System.Xml.Linq;

namespace velvoBex.Net.UpgradeTool.Core.UpgradeRules
{
    internal interface IDeleteRule : IUpgradeRule
    {
        /// <summary>
        /// Decides from the XML and the type whether the entity is deleted.
        /// </summary>
        bool ShouldDelete(XElement xml, string sourceType);
    }
}
