/*
 * For three order types, strips the cls attribute from discount entries whose class is one of two
 * service-fee discount types. This covers both the fixedAppliedDiscounts and items lists under the
 * discounts element. Applied discounts also lose the cls attribute of their discount child. Orders
 * without discounts pass through unchanged, and the source type is returned as given.
 */
using velvoBex.Net.UpgradeTool.Core.Common;
using System.Linq;
using System.Xml.Linq;

namespace velvoBex.Net.UpgradeTool.Core.UpgradeRules {
	/// <summary>
	/// braratro(front) 3.7. Правило заменяет применения скидки заказа, классы которых были удалены.
	/// В частности это ServiceFeeDiscountItem и AppliedServiceFeeDiscountItem
	/// </summary>
	internal sealed class RMS47553RemoveServiceFeeDiscountItem : IUpdateRuleWithNumber {
		private static readonly string[] SourceTypeNames = new string[] {
			"Brarovo.CashServer.Data.Orders.TableServiceOrder",
			"Brarovo.CashServer.Data.Orders.FastFoodOrder",
			#region braratroTransport
			"Brarovo.CashServer.Data.Deliveries.DeliveryOrder"
			#endregion
		};

        /// <summary>
        /// The names include the assembly after the comma and must equal the attribute value
        /// exactly to match.
        /// </summary>
        private readonly string[] replacedDiscountTypes = new string[] {
            "Brarovo.CashServer.Data.Entities.CashServerEntities.Discounts.AppliedServiceFeeDiscountItem, Brarovo.CashServer",
            "Brarovo.CashServer.Data.Entities.CashServerEntities.Discounts.ServiceFeeDiscountItem, Brarovo.CashServer",
        };

        public string[] SourceTypes {
			get {
				return SourceTypeNames;
			}
		}

		public int Number {
			get {
				return 45;
			}
		}

		public string Apply(XElement xml, string sourceType) {
			var discountsList = xml.Element("discounts");
			if(discountsList != null) {
				foreach(var discountItemAppliedToOrder in discountsList.GetList("fixedAppliedDiscounts").Where(e => replacedDiscountTypes
                    .Contains(e.TryGetClassNameAttribute()?.Value))) {
					discountItemAppliedToOrder.TryGetClassNameAttribute().Remove();
					discountItemAppliedToOrder.Element("discount").TryGetClassNameAttribute().Remove();
				}
				// This list is filtered with the same two type names but only the entry's own cls
				// attribute is removed.
				foreach(var discountItemExceptedDiscounts in discountsList.GetList("items").Where(e => replacedDiscountTypes
                    .Contains(e.TryGetClassNameAttribute()?.Value))) {
					discountItemExceptedDiscounts.TryGetClassNameAttribute().Remove();
				}
			}

			return sourceType;
		}
	}
}
