/*
 * Decides from the deliveryId child whether a table-service, fast-food or petroleum order is
 * reclassified as a delivery order. A missing element changes nothing. A GUID other than
 * Guid.Empty makes Apply return the delivery type name and keeps the element. Guid.Empty removes
 * the element and keeps the original type.
 */
using System;
using System.Xml.Linq;

using velvoBex.Net.UpgradeTool.Core.Common;
using velvoBex.Net.UpgradeTool.Core.VersionInfo;

namespace velvoBex.Net.UpgradeTool.Core.UpgradeRules
{
    /// <summary>
    /// Update rule that extracts deliveries from delivery orders.
    /// </summary>
    internal sealed class R50084ExtractDeliveriesFromOrders : IUpdateRuleWithCommitInfos
    {
        private const string DeliveryTypeName = "Brarovo.CashServer.Data.DeliveryOrder";

        private static readonly XName DeliveryIdElementName = XName.Get("deliveryId");

        private static readonly UpgradeRuleCommits commits = new UpgradeRuleCommits(
            new Commit(BraratroVersion.Parse("2.2.49.50087"), 50084));

        private static readonly string[] SourceTypeNames = new[]
            {
                "Brarovo.CashServer.Data.TableServiceOrder",
                "Brarovo.CashServer.Data.FastFoodOrder",
                "Brarovo.CashServer.Data.PetroleumOrder"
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
            // new Guid throws FormatException for a value that is not a GUID string, including an
            // empty value, and Apply does not catch it.
            var deliveryIdElement = xml.Element(DeliveryIdElementName);

            if (deliveryIdElement == null)
            {
                return sourceType;
            }

            // Check if order was actually associated with order.
            if (new Guid(deliveryIdElement.Value) != Guid.Empty)
            {
                // The returned name moves the order to the delivery type. deliveryId stays because
                // this order carries a real link.
                return DeliveryTypeName;
            }

            // Only an unlinked order loses the element, so the original order types no longer hold
            // a deliveryId.
            deliveryIdElement.Remove();

            return sourceType;
        }
    }
}
