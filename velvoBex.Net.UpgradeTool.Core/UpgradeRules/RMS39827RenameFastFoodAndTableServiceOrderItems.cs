using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Brarovo.Framework.Common;
using velvoBex.Net.UpgradeTool.Core.Common;

namespace velvoBex.Net.UpgradeTool.Core.UpgradeRules {
    /// <summary>
    /// braratro(front) 3.4. Правило переносит данные заказных блюд в ресторанных и быстрых заказах из классов FastFoodOrderItem и TableServiceOrderItem в ProductOrderItem.
    /// </summary>
    internal sealed class RMS39827RenameFastFoodAndTableServiceOrderItems : IUpdateRuleWithNumber {

        /// <summary>
        /// The full type names include the Entities namespace, unlike those in the later rules, so
        /// this rule matches only orders saved under that naming.
        /// </summary>
        private static readonly string[] SourceTypeNames = new string[] {
            "Brarovo.CashServer.Data.Entities.CashServerEntities.Orders.TableServiceOrder",
            "Brarovo.CashServer.Data.Entities.CashServerEntities.Orders.FastFoodOrder",
            #region braratroTransport
            "Brarovo.CashServer.Data.Entities.CashServerEntities.Deliveries.DeliveryOrder"
            #endregion
        };

        /// <summary>
        /// Rule number 22. Its place in the upgrade sequence is assumed to come from this value.
        /// </summary>
        public int Number {
            get { return 22; }
        }

        public string[] SourceTypes {
            get {
                return SourceTypeNames;
            }
        }

        public string Apply(XElement xml, string sourceType) {
            var oldOrderItemTypeNames = 	new[] {
                "Brarovo.CashServer.Data.FastFoodOrderItem",
                "Brarovo.CashServer.Data.TableServiceOrderItem",
            };

            // A set, so an item id that is collected twice still causes only one scan of the
            // document.
            var validItemsForUpdate = new HashSet<Guid>();

            // Only items whose cls names one of the two old item classes are taken. Their cls
            // attribute is dropped here and their ids are collected, so that every reference to
            // them below can be retyped.
            foreach(var itemXml in xml.GetEntities("items").Where(itemReference => oldOrderItemTypeNames.Contains(itemReference.Attribute("cls").Value))) {
                itemXml.Attribute("cls").Remove();
                validItemsForUpdate.Add(itemXml.GetEntityId());
            }

            // Pizza + and 1/2 + Plus halves have a link to the first half
            // null entity id in <i eid="null"/> can be leaked from "cooking place prize" resolving
            // entity id =000.. is valid for this link, though acts as null reference on code side 
            validItemsForUpdate
                .SelectMany(id => xml.FindAllElements(orderItemReference => orderItemReference.Value == id.ToString() || orderItemReference.Value == Guid.Empty.ToString()))
                .Select(orderItemReference => orderItemReference.Attribute("cls"))
                .ForEach(orderItemType => orderItemType.SetValue("Brarovo.CashServer.Data.ProductOrderItem"));

            // The order type is unchanged; this rule only retypes items and references to them.
            return sourceType;
        }
    }
}
