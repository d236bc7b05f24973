/*
 * Removes the processingStatus and kitchenCookingCompletedTime children from every order item and
 * from every choice binding entry nested in those items, for four order types. Apply walks the
 * entities of the items collection and cleans each item. It then walks that item's
 * choiceBindingEntries, passing the order element as a second argument, and cleans each entry the
 * same way. The source type is returned unchanged.
 */
using System.Xml.Linq;

using velvoBex.Net.UpgradeTool.Core.Common;
using velvoBex.Net.UpgradeTool.Core.VersionInfo;

namespace velvoBex.Net.UpgradeTool.Core.UpgradeRules
{
    /// <summary>
    /// Remove kitchen status properties of order entries from order (those should be moved out of the base order)
    /// </summary>
    internal sealed class R51504ExtractKitchenStatusFromBaseOrder : IUpdateRuleWithCommitInfos
    {
        private const string ProcessingStatusPropertyName = "processingStatus";

        private const string KitchenCookingCompletedTimePropertyName = "kitchenCookingCompletedTime";

        private const string OrderItemsCollectionPropertyName = "items";

        private const string ChoiceBindingEntriesCollectionPropertyName = "choiceBindingEntries";

        private static readonly UpgradeRuleCommits commits = new UpgradeRuleCommits(
            new Commit(BraratroVersion.Parse("2.2.191.51510"), 51504));

        private static readonly string[] SourceTypeNames = new[]
            {
                "Brarovo.CashServer.Data.TableServiceOrder",
                "Brarovo.CashServer.Data.FastFoodOrder",
                "Brarovo.CashServer.Data.PetroleumOrder",
                "Brarovo.CashServer.Data.DeliveryOrder"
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
            foreach (var orderItem in xml.GetEntities(OrderItemsCollectionPropertyName))
            {
                UpdateOrderEntry(orderItem);
                
                // Unlike the one-argument call on the order, this call also receives the whole
                // order element, so nested entries are read with the order as context.
                foreach (var orderEntry in orderItem.GetEntities(ChoiceBindingEntriesCollectionPropertyName, xml))
                {
                    UpdateOrderEntry(orderEntry);
                }
            }

            return sourceType;
        }

        /// <summary>
        /// Each property is removed only when present, so entries that lack one or both are left as
        /// they are. Element finds only the first direct child with the name, so a repeated
        /// property keeps its later copies.
        /// </summary>
        private static void UpdateOrderEntry(XElement orderEntry)
        {
            var processingStatusProperty = orderEntry.Element(ProcessingStatusPropertyName);
            if (processingStatusProperty != null)
            {
                processingStatusProperty.Remove();
            }

            var kitchenCookingCompletedTimeProperty = orderEntry.Element(KitchenCookingCompletedTimePropertyName);
            if (kitchenCookingCompletedTimeProperty != null)
            {
                kitchenCookingCompletedTimeProperty.Remove();
            }
        }
    }
}
