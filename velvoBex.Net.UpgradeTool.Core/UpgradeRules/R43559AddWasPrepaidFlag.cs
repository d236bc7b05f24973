/*
 * Adds a wasPrepayed element to table-service and petroleum order XML. Its value is "true" when
 * the order has a prePaymentItems child with any descendant node, and "false" otherwise. Apply
 * appends the element to the end of the order and returns the source type unchanged, so the rule
 * never renames the type.
 */
using System.Linq;
using System.Xml.Linq;

using velvoBex.Net.UpgradeTool.Core.VersionInfo;

namespace velvoBex.Net.UpgradeTool.Core.UpgradeRules
{
    /// <summary>
    /// Update rule that adds <c>WasPrepayed</c> flag to table service order.
    /// </summary>
    internal sealed class R43559AddWasPrepaidFlag : IUpdateRuleWithCommitInfos
    {
        private const string PrepaymentItemsCollectionPropertyName = "prePaymentItems";

        private const string WasPrepaidPropertyName = "wasPrepayed";

        private static readonly UpgradeRuleCommits commits = new UpgradeRuleCommits(
			new Commit(BraratroVersion.Parse("2.0.37.43635"), 43559),
			new Commit(BraratroVersion.Parse("1.5.6233.43583"), 43560));

		private static readonly string[] SourceTypeNames = new[]
			{
				"Brarovo.CashServer.Data.TableServiceOrder",
				"Brarovo.CashServer.Data.PetroleumOrder",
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
            var prepaymentItemsCollection = xml.Element(PrepaymentItemsCollectionPropertyName);

            // DescendantNodes counts text as well as elements. For example, an empty
            // <prePaymentItems/> gives "false", while one holding a single <i> child, or only
            // text, gives "true".
            var wasPrepaid = prepaymentItemsCollection != null && prepaymentItemsCollection.DescendantNodes().Any()
                    ? "true"
                    : "false";

            var wasPrepaidElement = new XElement(WasPrepaidPropertyName, wasPrepaid);

            // Add appends without checking for an existing wasPrepayed element, so applying the
            // rule twice to one order leaves two such elements.
            xml.Add(wasPrepaidElement);

			return sourceType;
        }
    }
}
