/*
 * Strips the problemOps child from table-service, fast-food, petroleum and delivery order XML and
 * returns the source type unchanged. An order without that child passes through as it was, so the
 * rule can run again on already upgraded data.
 */
using System.Xml.Linq;

using velvoBex.Net.UpgradeTool.Core.VersionInfo;

namespace velvoBex.Net.UpgradeTool.Core.UpgradeRules
{
    /// <summary>
    /// Removes problem operations collection from orders.
    /// </summary>
    internal sealed class R44066ExtractProblemOperations : IUpdateRuleWithCommitInfos
    {
        private const string ProblemOperationsCollectionPropertyName = "problemOps";

        private static readonly UpgradeRuleCommits commits = new UpgradeRuleCommits(
            new Commit(BraratroVersion.Parse("2.0.58.44211"), 44066));

        private static readonly string[] SourceTypeNames = new[]
            {
                "Brarovo.CashServer.Data.TableServiceOrder",
                "Brarovo.CashServer.Data.FastFoodOrder",
                "Brarovo.CashServer.Data.PetroleumOrder",
                #region braratroTransport
                "Brarovo.CashServer.Data.DeliveryOrder"
                #endregion
            };

        public UpgradeRuleCommits CommitInfos
        {
            get { return commits; }
        }

        public string[] SourceTypes
        {
            get { return SourceTypeNames; }
        }

        public string Apply(XElement xml, string sourceType)
        {
            // Element looks only at direct children and returns the first match. A problemOps
            // element nested deeper, or a second one at the same level, is left in place.
            var problemOperationsCollectionNode = xml.Element(ProblemOperationsCollectionPropertyName);

            if (problemOperationsCollectionNode != null)
            {
                problemOperationsCollectionNode.Remove();
            }

            return sourceType;
        }
    }
}
