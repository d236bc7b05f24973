/*
 * Checks the currency lookups of BraratroNetCurrencyHelper and CurrencyHelper: finding a currency
 * by ISO name, what an unknown name gives on each lookup path, and that the card bonus currency is
 * registered but not offered as available.
 */
using System.Collections.Generic;
using System.Linq;
using Brarovo.Framework.Common.Currency;
using Xunit;

namespace Brarovo.Framework.Common.Tests
{
    public class CurrencyTests
    {
        [Fact]
        public void LooksCurrenciesUpByIsoName()
        {
            var uah = BraratroNetCurrencyHelper.GetCurrencyByIsoName("UAH");
            Assert.Equal("грн.", uah.ShortName);
            Assert.Equal(2, uah.FractionalDigits);
            Assert.Equal("CurrencyConverterUah1", uah.CasesInfo.SeniorCases[CurrencyHelper.Case.NominativeOne]);
            // Junior cases are expected to point at the CurrencyConverterRubKop3 key, while the
            // senior ones use a Uah key.
            Assert.Equal("CurrencyConverterRubKop3", uah.CasesInfo.JuniorCases[CurrencyHelper.Case.GenetiveMany]);
            // Assert.Same requires both lookups to hand back the one registered instance, not an
            // equal copy.
            Assert.Same(uah, BraratroNetCurrencyHelper.TryGetCurrencyByIsoName("UAH"));
            Assert.Contains(uah, BraratroNetCurrencyHelper.GetAvailableCurrencies());
            Assert.Contains(uah, CurrencyHelper.Currencies);
        }

        [Fact]
        public void UnknownIsoNameThrowsGivesNullOrFallsBackToRoubles()
        {
            // Lower-case rub is expected to miss on both lookups, although the default currency's
            // IsoName is the upper-case RUB.
            Assert.Throws<KeyNotFoundException>(() => BraratroNetCurrencyHelper.GetCurrencyByIsoName("rub"));
            Assert.Null(BraratroNetCurrencyHelper.TryGetCurrencyByIsoName("rub"));
            Assert.Null(BraratroNetCurrencyHelper.TryGetCurrencyByIsoName(null));
            Assert.Same(BraratroNetCurrencyHelper.DefaultCurrency, BraratroNetCurrencyHelper.GetCurrencyByIsoNameOrDefault("xyz"));
            Assert.Equal("RUB", BraratroNetCurrencyHelper.DefaultCurrency.IsoName);
        }

        [Fact]
        public void BonusCurrencyIsRegisteredButNotAvailable()
        {
            var bonus = BraratroNetCurrencyHelper.BraratroCardBonusCurrency;
            Assert.Equal("BRARATROCARDBONUS", bonus.IsoName);
            Assert.False(string.IsNullOrEmpty(bonus.ShortName));
            Assert.True(bonus.ShowFractionalPart);
            // The bonus currency is expected to have no junior name in the nominative singular,
            // even though it shows a fractional part.
            Assert.Null(bonus.CasesInfo.JuniorCases[CurrencyHelper.Case.NominativeOne]);
            Assert.Contains(bonus, CurrencyHelper.Currencies);
            Assert.DoesNotContain(bonus, BraratroNetCurrencyHelper.GetAvailableCurrencies());
        }
    }
}
