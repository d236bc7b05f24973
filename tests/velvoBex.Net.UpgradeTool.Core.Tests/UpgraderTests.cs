using System;
using System.Linq;
using System.Xml.Linq;
using log4net;
using velvoBex.Net.UpgradeTool.Core.Entities;
using velvoBex.Net.UpgradeTool.Core.UpgradeEngine;
using velvoBex.Net.UpgradeTool.Core.VersionInfo;
using Xunit;

namespace velvoBex.Net.UpgradeTool.Core.Tests
{
    public class UpgraderTests
    {
        private const string Order = "Brarovo.CashServer.Data.TableServiceOrder";
        private const string Cls = "Brarovo.CashServer.Data.";
        private static readonly ILog Log = LogManager.GetLogger(typeof(UpgraderTests));

        /// <summary>
        /// Old-shape order shared by the tests. The rules drop deliveryId, problemOps and
        /// processingStatus, rename CommonOrderGuest, split fixedModifiers by cls, and add
        /// wasPrepayed and preliminaryPaymentItems.
        /// </summary>
        private static readonly string OldOrder = "<order><deliveryId>00000000-0000-0000-0000-000000000000</deliveryId><problemOps><i /></problemOps>" +
            $"<prePaymentItems><i /></prePaymentItems><guests><i cls=\"{Cls}CommonOrderGuest, Brarovo.CashServer\" eid=\"g\" /></guests>" +
            $"<items><i eid=\"a\" /></items><kitchen><i cls=\"{Cls}TableServiceOrderItem\" eid=\"a\"><processingStatus>1</processingStatus>" +
            $"<fixedModifiers><i cls=\"{Cls}ChoiceBinding, Brarovo.CashServer\" /><i cls=\"{Cls}GroupChoiceBinding\" /></fixedModifiers></i></kitchen></order>";

        private static UpgradeResult Upgrade(UpgradeStartPoint startPoint, params Entity[] entities)
        {
            return Upgrader.Upgrade(entities, startPoint, Log);
        }

        /// <summary>
        /// Single throws unless exactly one entity was updated.
        /// </summary>
        private static XElement Xml(UpgradeResult result)
        {
            return XElement.Parse(result.UpdatedEntities.Single().XmlText);
        }

        [Fact]
        public void UpgradesOldDataFromVersionByCommitRulesItLacksThenByNumberedRules()
        {
            var g = Guid.NewGuid();
            // A version start first runs the commit rules this version lacks, then every numbered
            // rule, ending at 45.
            var result = Upgrade(
                new UpgradeStartPoint(BraratroVersion.Parse("2.0.30.43000")),
                new Entity(g, Order, OldOrder),
                new Entity(g, Cls + "Entities.CashServerEntities.Orders.TableServiceOrder",
                    $"<order><items><i cls=\"{Cls}FastFoodOrderItem\" eid=\"{g}\"><n>1</n></i></items><half cls=\"{Cls}FastFoodOrderItem\">{g}</half></order>"));

            Assert.True(result.IsSuccessful);
            Assert.Equal(45, result.CurrentUpgradeRuleNumber);
            Assert.Empty(result.DeletedEntityIds);
            Assert.Equal(
                $"<order><prePaymentItems><i /></prePaymentItems><guests><i cls=\"{Cls}BaseOrderGuest, Brarovo.CashServer\" eid=\"g\" /></guests>" +
                $"<items><i eid=\"a\" /></items><kitchen><i cls=\"{Cls}TableServiceOrderItem\" eid=\"a\"><fixedSimpleModifiers><i cls=\"{Cls}ChoiceBinding, Brarovo.CashServer\" />" +
                $"</fixedSimpleModifiers><fixedGroupModifiers><i cls=\"{Cls}GroupChoiceBinding\" /></fixedGroupModifiers></i></kitchen>" +
                "<wasPrepayed>true</wasPrepayed><preliminaryPaymentItems /></order>",
                result.UpdatedEntities.First().XmlText);
            // The item loses its cls and the half reference is retyped to ProductOrderItem; both
            // share the same id.
            Assert.Equal($"<order><items><i eid=\"{g}\"><n>1</n></i></items><half cls=\"{Cls}ProductOrderItem\">{g}</half></order>", result.UpdatedEntities.Last().XmlText);
        }

        /// <summary>
        /// The element `added` must appear once, and `notAdded` must be absent, whether it was
        /// never added or was removed.
        /// </summary>
        [Theory]
        [InlineData("2.2.169.51343", "preliminaryPaymentItems", "wasPrepayed")]
        [InlineData("1.5.6233.43583", "fixedSimpleModifiers", "wasPrepayed")]
        [InlineData("2.2.20021.53118", "preliminaryPaymentItems", "fixedSimpleModifiers")]
        [InlineData("2.2.169.51343", "preliminaryPaymentItems", "processingStatus", Cls + "DeliveryOrder")]
        public void VersionHoldsRulesCommittedOnItsLineOrElseOnTrunkBeforeIt(string version, string added, string notAdded, string type = Order)
        {
            var xml = Xml(Upgrade(new UpgradeStartPoint(BraratroVersion.Parse(version)), new Entity(Guid.NewGuid(), type, OldOrder)));

            Assert.NotNull(xml.Descendants(added).SingleOrDefault());
            Assert.Empty(xml.Descendants(notAdded));
        }

        [Fact]
        public void RuleNumberStartAppliesOnlyNumberedRulesAboveIt()
        {
            const string Discounts = "Brarovo.CashServer.Data.Entities.CashServerEntities.Discounts.";
            // A rule-number start runs only numbered rules above 39, so commit rules are skipped.
            var result = Upgrade(
                new UpgradeStartPoint(39),
                new Entity(Guid.NewGuid(), Cls + "Orders.TableServiceOrder", "<order><items><i eid=\"e\" /></items><bonusItems><i><bonusEvent><orderPaymentEvent><discountData><i>" +
                    "<discountSums><k eid=\"e\"><sum>5</sum></k><v>5</v></discountSums></i></discountData></orderPaymentEvent></bonusEvent></i></bonusItems><discounts><fixedAppliedDiscounts>" +
                    $"<i cls=\"{Discounts}AppliedServiceFeeDiscountItem, Brarovo.CashServer\"><discount cls=\"{Discounts}ServiceFeeDiscountItem, Brarovo.CashServer\" /></i></fixedAppliedDiscounts></discounts></order>"),
                new Entity(Guid.NewGuid(), Order, "<order><problemOps /></order>"));

            // The discount sum moves into the item whose eid matched the key, the key becomes
            // plain text, and cls attributes are dropped.
            Assert.Equal(
                "<order><items><i eid=\"e\"><sum>5</sum></i></items><bonusItems><i><bonusEvent><orderPaymentEvent><discountData><i>" +
                "<discountSums><k>e</k><v>5</v></discountSums></i></discountData></orderPaymentEvent></bonusEvent></i></bonusItems>" +
                "<discounts><fixedAppliedDiscounts><i><discount /></i></fixedAppliedDiscounts></discounts></order>",
                result.UpdatedEntities.First().XmlText);
            // problemOps, which the version-start test removes, stays here.
            Assert.Equal("<order><problemOps /></order>", result.UpdatedEntities.Last().XmlText);
        }

        [Fact]
        public void FailingRuleFailsTheBatch()
        {
            // The first entity is valid, but the bad deliveryId in the second still fails the
            // whole batch.
            var result = Upgrade(
                new UpgradeStartPoint(BraratroVersion.Parse("2.0.30.43000")),
                new Entity(Guid.NewGuid(), Order, OldOrder),
                new Entity(Guid.NewGuid(), Order, "<order><deliveryId>not a guid</deliveryId></order>"));

            Assert.False(result.IsSuccessful);
        }

        [Fact]
        public void ReportsNewestRuleNumberAndAppliesNothingFromIt()
        {
            // This must rise with each new numbered rule. Starting at the newest rule leaves
            // nothing to apply or update.
            Assert.Equal(45, Upgrader.GetMaxUpgradeRuleNumber(Log));

            var result = Upgrade(new UpgradeStartPoint(45), new Entity(Guid.NewGuid(), Order, OldOrder));

            Assert.True(result.IsSuccessful);
            Assert.Equal(45, result.CurrentUpgradeRuleNumber);
            Assert.Empty(result.UpdatedEntities);
        }
    }
}
