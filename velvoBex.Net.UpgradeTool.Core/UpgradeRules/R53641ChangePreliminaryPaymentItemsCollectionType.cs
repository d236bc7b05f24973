/*
 * Drops every attribute from the preliminaryPaymentItems element of an order, which clears the cls
 * tag given to that collection when it was created, and keeps its children. Orders without the
 * element pass through unchanged. The source type is returned exactly as given, so only the
 * collection node changes.
 */
using System.Xml.Linq;

using velvoBex.Net.UpgradeTool.Core.VersionInfo;

namespace velvoBex.Net.UpgradeTool.Core.UpgradeRules {
    /// <summary>
    /// Removes attributes from preliminaryPaymentItems collection node.
    /// </summary>
    internal sealed class R53641ChangePreliminaryPaymentItemsCollectionType : IUpdateRuleWithCommitInfos {
        private const string PreliminaryPaymentItemsCollectionPropertyName = "preliminaryPaymentItems";

        private static readonly UpgradeRuleCommits commits = new UpgradeRuleCommits(
            new Commit(BraratroVersion.Parse("2.3.160.53659"), 53641));

        private static readonly string[] SourceTypeNames = new[]
            {
                "Brarovo.CashServer.Data.TableServiceOrder",
                "Brarovo.CashServer.Data.FastFoodOrder",
                "Brarovo.CashServer.Data.PetroleumOrder",
                #region braratroTransport
                "Brarovo.CashServer.Data.DeliveryOrder"
                #endregion
            };

        public UpgradeRuleCommits CommitInfos {
            get { return commits; }
        }

		public string[] SourceTypes
		{
		    get {
                return SourceTypeNames;
            }
		}

		public string Apply(XElement xml, string sourceType) {
            var preliminaryPaymentItemsCollection = xml.Element(PreliminaryPaymentItemsCollectionPropertyName);

            if (preliminaryPaymentItemsCollection != null) {
                // RemoveAttributes clears all attributes of this element, not just cls. Child
                // elements and their own attributes are kept.
                preliminaryPaymentItemsCollection.RemoveAttributes();
            }

            return sourceType;
        }
    }
}
