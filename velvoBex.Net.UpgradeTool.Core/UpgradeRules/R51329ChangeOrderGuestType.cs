/*
 * Rewrites the cls attribute of guest elements in an order to the base order guest type. It covers
 * the guest child of each entry in the items list and each entry in the guests list. Apply builds
 * both sequences lazily, joins them, materialises the result and then sets the attribute on each
 * element. The source type is returned unchanged.
 */
using System.Linq;
using System.Xml.Linq;

using velvoBex.Net.UpgradeTool.Core.Common;
using velvoBex.Net.UpgradeTool.Core.VersionInfo;

namespace velvoBex.Net.UpgradeTool.Core.UpgradeRules
{
    /// <summary>
    /// Replaces order guests classes (<c>Brarovo.CashServer.Data.CommonOrderGuest</c>) with base order guests
    /// (<c>Brarovo.CashServer.Data.BaseOrderGuest</c>). Affects order itself and its items.
    /// </summary>
    internal sealed class R51329ChangeOrderGuestType : IUpdateRuleWithCommitInfos
    {
        private const string OrderItemsCollectionPropertyName = "items";

        private const string GuestsCollectionPropertyName = "guests";

        private static readonly UpgradeRuleCommits commits = new UpgradeRuleCommits(
			new Commit(BraratroVersion.Parse("2.2.169.51343"), 51329));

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

		/// <summary>
		/// Items with no guest child are filtered out, so the attribute write never meets null.
		/// Concat keeps duplicates, and an element reached twice just gets the same value twice.
		/// ToArray runs the queries once, before any element changes.
		/// </summary>
		public string Apply(XElement xml, string sourceType)
        {
            // Void the guest of concrete order item.
            var nonNullOrderItemGuests = xml.GetList(OrderItemsCollectionPropertyName)
                .Select(itemElement => itemElement.Element("guest"))
                .Where(guestElement => guestElement != null);

            // Void every order guest.
            var allOrderGuests = nonNullOrderItemGuests.Concat(xml.GetList(GuestsCollectionPropertyName));

            // Transform guest type (we'll avoid using reflection here).
            foreach (var guestElement in allOrderGuests.ToArray())
			{
			    // SetAttributeValue adds cls when it is absent and overwrites it otherwise. The
			    // value names the type, then the assembly after the comma.
			    guestElement.SetAttributeValue("cls", "Brarovo.CashServer.Data.BaseOrderGuest, Brarovo.CashServer");
			}

		    return sourceType;
        }
    }
}
