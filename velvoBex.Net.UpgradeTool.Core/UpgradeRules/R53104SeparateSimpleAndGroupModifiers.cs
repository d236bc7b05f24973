/*
 * Splits each order item's fixedModifiers collection into fixedSimpleModifiers and
 * fixedGroupModifiers according to the class of each i child. Apply runs SplitModifiers on every
 * entity of the items collection. SplitModifiers snapshots the children and builds the two new
 * collections from those matching the simple or group binding class. It then removes the old
 * collection and appends the new ones to the item. The source type is returned unchanged.
 */
using System.Linq;
using System.Xml.Linq;

using velvoBex.Net.UpgradeTool.Core.Common;
using velvoBex.Net.UpgradeTool.Core.VersionInfo;

using Brarovo.Framework.Common;

namespace velvoBex.Net.UpgradeTool.Core.UpgradeRules
{
    /// <summary>
    /// Разделяет модификаторы на простые и групповые.
    /// </summary>
    internal sealed class R53104SeparateSimpleAndGroupModifiers : IUpdateRuleWithCommitInfos
    {
		private static readonly UpgradeRuleCommits commits = new UpgradeRuleCommits(
            new Commit(BraratroVersion.Parse("2.3.99.53167"), 53104),
            new Commit(BraratroVersion.Parse("2.2.20021.53118"), 53105));

        private const string OrderItemsCollectionPropertyName = "items";

        private const string FixedAllModifiersCollectionPropertyName = "fixedModifiers";

        private const string FixedSimpleModifiersCollectionPropertyName = "fixedSimpleModifiers";

        private const string FixedGroupModifiersCollectionPropertyName = "fixedGroupModifiers";

        private const string SimpleModifierClassName = "Brarovo.CashServer.Data.ChoiceBinding";

        private const string GroupModifierClassName = "Brarovo.CashServer.Data.GroupChoiceBinding";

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
            foreach (var itemElement in xml.GetEntities(OrderItemsCollectionPropertyName))
            {
                SplitModifiers(itemElement);
            }

            return sourceType;
        }

        private static void SplitModifiers(XElement itemElement)
        {
            var allModifiersCollection = itemElement.Element(FixedAllModifiersCollectionPropertyName);

            // Items without the old collection are skipped, so they get no empty new collections.
            if (allModifiersCollection == null)
            {
                return;
            }

            // ToArray fixes the child list once, and both filters below read the same snapshot.
            var allModifiers = allModifiersCollection.Elements("i").ToArray();

            // LINQ to XML copies content elements that already have a parent, so the originals
            // stay under fixedModifiers until it is removed. An i child whose class matches
            // neither name lands in neither collection and is dropped together with the old one.
            var simpleModifiersCollection = new XElement(
                FixedSimpleModifiersCollectionPropertyName,
                allModifiers.Where(modifier => modifier.IsClass(SimpleModifierClassName)));

            var groupModifiersCollection = new XElement(
                FixedGroupModifiersCollectionPropertyName,
                allModifiers.Where(modifier => modifier.IsClass(GroupModifierClassName)));

            allModifiersCollection.Remove();

            // Both collections are appended, simple first, even when empty. For example, an item
            // with two simple modifiers gets fixedSimpleModifiers holding two i children and an
            // empty fixedGroupModifiers.
            itemElement.Add(simpleModifiersCollection, groupModifiersCollection);
        }
    }
}
