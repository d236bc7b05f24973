/*
 * Adds an empty preliminaryPaymentItems collection to each order of four types, tagged with a cls
 * attribute naming the list class. The source type is returned unchanged, so only the content of
 * the order changes.
 */
using System.Xml.Linq;

using velvoBex.Net.UpgradeTool.Core.VersionInfo;

namespace velvoBex.Net.UpgradeTool.Core.UpgradeRules
{
    /// <summary>
    /// Update rule that creates preliminaryPaymentItems collection.
    /// </summary>
    internal sealed class R53537AddPreliminaryPaymentItems : IUpdateRuleWithCommitInfos
    {
        private const string PreliminaryPaymentItemsCollectionPropertyName = "preliminaryPaymentItems";

        private static readonly UpgradeRuleCommits commits = new UpgradeRuleCommits(
            new Commit(BraratroVersion.Parse("2.3.140.53544"), 53537));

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
            var preliminaryPaymentItemsCollection = new XElement(PreliminaryPaymentItemsCollectionPropertyName);
            // The cls attribute records which list class the empty collection is typed as.
            preliminaryPaymentItemsCollection.SetAttributeValue("cls", "CloneSafeSynchronizedList");

            // The collection is appended without checking for an existing one, so running the rule
            // on an order that already has it leaves two such elements, both empty and tagged.
            xml.Add(preliminaryPaymentItemsCollection);

            return sourceType;
        }
	}
}
