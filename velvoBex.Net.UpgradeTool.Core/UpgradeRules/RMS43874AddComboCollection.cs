/*
 * Ensures table-service, fast-food and delivery orders and documents carry a combos element. An
 * empty one is appended only when none exists, so running the rule again adds no duplicate.
 */
using System.Xml.Linq;

namespace velvoBex.Net.UpgradeTool.Core.UpgradeRules {
	/// <summary>
	/// braratro(front) 3.7. Правило добавляет новое свойство заказа - список комбо.
	/// </summary>
	internal sealed class RMS43874AddComboCollection : IUpdateRuleWithNumber {
		private static readonly string[] SourceTypeNames = new string[] {
			"Brarovo.CashServer.Data.Orders.TableServiceOrder",
			"Brarovo.CashServer.Data.Orders.FastFoodOrder",
			#region braratroTransport
			"Brarovo.CashServer.Data.Deliveries.DeliveryOrder",
			"Brarovo.CashServer.Data.Documents.Document"
			#endregion
		};

		public int Number {
			get { return 39; }
		}

		public string[] SourceTypes {
			get {
				return SourceTypeNames;
			}
		}

		public string Apply(XElement xml, string sourceType) {
			if(xml.Element("combos") == null)
				xml.Add(new XElement("combos"));

			return sourceType;
		}
	}
}
