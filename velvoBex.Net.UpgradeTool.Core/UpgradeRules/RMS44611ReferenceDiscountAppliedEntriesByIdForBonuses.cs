using System.Linq;
using System.Xml.Linq;

using Brarovo.Framework.Common;
using velvoBex.Net.UpgradeTool.Core.Common;

namespace velvoBex.Net.UpgradeTool.Core.UpgradeRules {
	/// <summary>
	/// braratro(front) 3.7. 
	/// Правило изменяет способ хранения DiscountAppliedEntry в BonusData с вложенного на ссылочный по id.
	/// Новый способ хранения обеспечивает успешное сохранение заказа в случае если применяется несколько бонусов одного типа к одному DiscountAppliedEntry
	/// </summary>
	internal sealed class RMS44611ReferenceDiscountAppliedEntriesByIdForBonuses : IUpdateRuleWithNumber {
		private static readonly string[] SourceTypeNames = new string[] {
			"Brarovo.CashServer.Data.Orders.TableServiceOrder",
			"Brarovo.CashServer.Data.Orders.FastFoodOrder",
			#region braratroTransport
			"Brarovo.CashServer.Data.Deliveries.DeliveryOrder"
			#endregion
		};

		public string[] SourceTypes {
			get {
				return SourceTypeNames;
			}
		}

		/// <summary>
		/// Rule number 41.
		/// </summary>
		public int Number {
			get {
				return 41;
			}
		}

		public string Apply(XElement xml, string sourceType) {
			// Maps each item, and each choice binding entry inside it, by eid. Only elements with
			// no children are keyed, because they are the bare references that receive the moved
			// content. ToDictionary throws if two such entries share an eid.
			var orderEntryByIdFromOrder = xml
				.GetList("items")
				.SelectMany(orderItem => orderItem.GetList("choiceBindingEntries").ContinueWith(orderItem))
				.Where(orderEntry => !orderEntry.HasElements) // First iteration DiscountAppliedEntry is created without child elements. Items list is parsed but not saved in this case
				.ToDictionary(orderEntry => orderEntry.Attribute("eid").Value);

			var updateSuccessed = true;

			// Once any wrapped entry lacks an eid, the remaining bonus items are left untouched.
			foreach(var bonusItem in xml.GetList("bonusItems")) {
				if(!updateSuccessed)
					break;

				var bonusEvent = bonusItem.Element("bonusEvent");
				if(bonusEvent == null)
					continue;

				var orderPaymentEvent = bonusEvent.Element("orderPaymentEvent");
				if(orderPaymentEvent == null)
					continue;

				var wrappedDiscountAppliedEntries = orderPaymentEvent
					.GetList("discountData")
					.Select(e => e.GetDictionary("discountSums"))
					.Where(d => d != null)
					.SelectMany(d => d.Keys);

				foreach(var wrappedDiscountAppliedEntry in wrappedDiscountAppliedEntries) {
					var appliedEntryId = wrappedDiscountAppliedEntry.Attribute("eid");
					if(appliedEntryId == null) {
						updateSuccessed = false;
						break;
					}

					var discountAppliedEntryId = appliedEntryId.Value;
					
					// Only a wrapped entry that carries content moves its children onto the
					// matching order entry. The indexer throws if that eid is not in the map built
					// above.
					if(wrappedDiscountAppliedEntry.HasElements) {
						var discountAppliedEntry = orderEntryByIdFromOrder[discountAppliedEntryId];
						discountAppliedEntry.Add(wrappedDiscountAppliedEntry.Elements());
					}

					// Every wrapped key becomes a plain k element holding only the id. For
					// example, an entry with eid "abc" and children becomes <k>abc</k>.
					wrappedDiscountAppliedEntry.ReplaceWith(new XElement("k", discountAppliedEntryId));
				}
			}

			return sourceType;
		}
	}
}
