/*
 * Builds a fixed table of currencies once, at type initialization, and serves lookups by ISO key.
 * Each entry is a SimpleCurrencyImpl whose name stem drives the localized resource keys for the
 * main unit and, when present, the fractional unit; CasesInfo turns those keys into a
 * CurrencyHelper.CurrencyCasesInfo on demand. The static constructor creates the bonus currency,
 * fills AvailableCurrencies through RegisterAllCurrencies (which also hands each currency to
 * CurrencyHelper.Register), registers the bonus currency, and then picks the RUB entry as
 * DefaultCurrency. After that the dictionary is only read: GetCurrencyByIsoName throws on unknown
 * keys, while the Try and OrDefault variants return null or DefaultCurrency.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brarovo.Framework.Properties;

namespace Brarovo.Framework.Common.Currency
{
    /// <summary>
    /// Every public member reads state that the static constructor fills once, so callers never
    /// need an explicit initialization call before a lookup.
    /// </summary>
    public static class BraratroNetCurrencyHelper
    {
        #region CurrencyImpl
        /// <summary>
        /// Data-only ICurrency whose first constructor argument is a resource-key stem, not a
        /// display name. The two public constructors differ in whether the currency has a
        /// fractional unit. The eight-argument one enables fractional resource names and shows the
        /// fractional part. The four-argument one disables both and fixes FractionalDigits at 0.
        /// </summary>
        internal sealed class SimpleCurrencyImpl : ICurrency
        {
            /// <summary>
            /// Stem used in every main-unit resource key and, by default, in the fractional keys.
            /// It is not unique: RUB, BYR and BYN all pass "Rub", and many entries pass "Usd", so
            /// those currencies share main-unit case names.
            /// </summary>
            private readonly string name;

            /// <summary>
            /// Set to true only by the eight-argument constructor; when false,
            /// GetFractionalCurrencyResourceName returns null for every case.
            /// </summary>
            private readonly bool hasFractionalName;

            /// <summary>
            /// Optional stem that replaces name in fractional keys only, so a currency can borrow
            /// another currency's fractional wording; null or empty means name is used.
            /// </summary>
            private readonly string fractionalResName;
            
            /// <summary>
            /// Set by the private constructor to the description stem plus "Number"; CasesInfo
            /// passes it to CurrencyCasesInfo together with Male.
            /// </summary>
            public string DescriptionResourceName { get; set; }

            /// <summary>
            /// Passed unchanged into CurrencyCasesInfo. The four-argument constructor never sets
            /// it, so it stays false there.
            /// </summary>
            public bool Male { get; set; }

            public string IsoName { get; set; }

            public string ShortNameForGui { get; set; }

            public string ShortName { get; set; }

            /// <summary>
            /// Neither constructor assigns this, so it stays null unless a caller sets it.
            /// </summary>
            public string CentName { get; set; }

            public bool ShowFractionalPart { get; set; }

            public bool ShowCurrency { get; set; }

            public bool ShowCurrencyAfterSum { get; set; }

            /// <summary>
            /// Neither constructor assigns this, so it stays 0 unless a caller sets it afterwards.
            /// </summary>
            public decimal MinimumDenomination { get; set; }

            /// <summary>
            /// Stored as passed, with no range check; the entries registered below use values from
            /// -2 to 3.
            /// </summary>
            public int FractionalDigits { get; set; }

            /// <summary>
            /// Computed on every read. A new CurrencyCasesInfo is built and filled each time, so
            /// repeated reads return distinct objects and edits to one do not reach the currency.
            /// </summary>
            public CurrencyHelper.CurrencyCasesInfo CasesInfo
            {
                get
                {
                    // Male and the description key go into the constructor; the two case tables
                    // are filled below.
                    var cs = new CurrencyHelper.CurrencyCasesInfo(Male, DescriptionResourceName);
                    // Walks every value of CurrencyHelper.Case, so a value added to that enum
                    // automatically gets a main-unit key; the fractional side only knows three
                    // cases and yields null for the rest.
                    foreach (CurrencyHelper.Case c in Enum.GetValues(typeof(CurrencyHelper.Case)))
                    {
                        // Senior cases receive main-unit keys and junior cases receive
                        // fractional-unit keys. Both are set for the same case on each pass, so
                        // each pair lines up.
                        CurrencyHelper.SetCase(cs.SeniorCases, c, GetMainCurrencyResourceName(c));
                        CurrencyHelper.SetCase(cs.JuniorCases, c, GetFractionalCurrencyResourceName(c));
                    }
                    return cs;
                }
            }

            /// <summary>
            /// Shared setup for both public constructors. It runs first, so anything the public
            /// constructors assign, IsoName included, overrides what is set here.
            /// </summary>
            private SimpleCurrencyImpl(string name, string descriptionName)
            {
                this.name = name;

                // Example: name "Rub" with descriptionName "Belarus" gives "BelarusNumber".
                // IfNullOrEmpty falls back to name when the description is null or empty, so "Eur"
                // alone would give "EurNumber".
                DescriptionResourceName = StringExtension.IfNullOrEmpty(descriptionName, name) + "Number";

                // This is only a default. The eight-argument constructor overwrites it with the
                // explicit isoName. The four-argument one keeps it, so the bonus currency ends up
                // with "BRARATROCARDBONUS".
                IsoName = name.ToUpper();
            }

            /// <summary>
            /// Constructor for currencies with a fractional unit. fractionalDigits is stored
            /// without checks, and fractionalResName may be null to reuse name in the fractional
            /// keys.
            /// </summary>
            public SimpleCurrencyImpl(string name, string descriptionName, string shortName, string shortNameForGui, string isoName, int fractionalDigits, string fractionalResName, bool male) : this(name, descriptionName)
            {
                ShortName = shortName;
                // A null or empty GUI name falls back to shortName. So PLN shows "zł" in the GUI
                // while ShortName stays "złoty", and entries passing null reuse shortName.
                ShortNameForGui = StringExtension.IfNullOrEmpty(shortNameForGui, shortName);
                // Overwrites the uppercase default from the chained constructor. This value
                // becomes the dictionary key in RegisterAllCurrencies, so it must differ between
                // entries.
                IsoName = isoName;
                FractionalDigits = fractionalDigits;
                Male = male;

                // All three display flags start true; the setters are public, so they can be
                // changed after construction.
                ShowCurrency = true;
                ShowCurrencyAfterSum = true;
                ShowFractionalPart = true;

                // This flag is what separates the two constructors for CasesInfo: with it,
                // NominativeOne, GenetiveOne and GenetiveMany get fractional keys.
                hasFractionalName = true;
                this.fractionalResName = fractionalResName;
            }

            /// <summary>
            /// Constructor for whole-unit currencies: no fractional names, FractionalDigits 0, and
            /// Male left false. The bonus currency is built with it, and its object initializer
            /// turns ShowFractionalPart back on afterwards.
            /// </summary>
            public SimpleCurrencyImpl(string name, string descriptionName, string shortName, string shortNameForGui) : this(name, descriptionName)
            {
                ShortName = shortName;
                ShortNameForGui = StringExtension.IfNullOrEmpty(shortNameForGui, shortName);

                ShowCurrency = true;
                ShowCurrencyAfterSum = true;
                // An object initializer runs after this body and can override this default, as the
                // bonus currency's does.
                ShowFractionalPart = false;

                FractionalDigits = 0;

                hasFractionalName = false;
            }

            /// <summary>
            /// Main-unit key for a case: the enum's integer value plus one is appended to the stem.
            /// With name "Usd", the case whose value is 0 maps to "CurrencyConverterUsd1". Only
            /// name is used, so every entry passing "Usd" gets identical main-unit keys.
            /// </summary>
            private string GetMainCurrencyResourceName(CurrencyHelper.Case c) => $"CurrencyConverter{name}{(int) c + 1}";

            /// <summary>
            /// Returns the fractional-unit key for a case. Returns null when there is no fractional
            /// unit, or when the case is not one of the three handled below.
            /// </summary>
            private string GetFractionalCurrencyResourceName(CurrencyHelper.Case c)
            {
                if (!hasFractionalName)
                    return null;

                // The placeholders are the fractional stem and a suffix of 1, 2 or 3.
                const string format = "CurrencyConverter{0}Kop{1}";
                // This local shadows the field. Example: UAH passes name "Uah" and fractional stem
                // "Rub", so its NominativeOne key is "CurrencyConverterRubKop1". CNY passes null
                // and gets "CurrencyConverterCnyKop1".
                var fractionalResName = StringExtension.IfNullOrEmpty(this.fractionalResName, name);

                // Here the suffixes 1 to 3 are fixed per case, unlike the main key, which follows
                // the enum value; reordering the enum changes main keys but not these.
                switch (c)
                {
                    case CurrencyHelper.Case.NominativeOne: return string.Format(format, fractionalResName, 1);
                    case CurrencyHelper.Case.GenetiveOne: return string.Format(format, fractionalResName, 2);
                    case CurrencyHelper.Case.GenetiveMany: return string.Format(format, fractionalResName, 3);
                }

                // Any other case value gets no fractional key.
                return null;
            }
        }
        #endregion

        #region CurrencyRegistration
        /// <summary>
        /// Called once from the static constructor, after AvailableCurrencies exists. Each entry is
        /// passed to CurrencyHelper.Register and then added to the dictionary under its IsoName.
        /// Dictionary.Add throws on a repeated key, and because this runs during type
        /// initialization, such a throw would leave every member of the class unusable.
        /// </summary>
        private static void RegisterAllCurrencies()
        {
            // Name "Rub", description "Rus", short name "р.", ISO "RUB", two fractional digits and
            // no fractional stem. It yields "CurrencyConverterRub1" onward for the main unit,
            // "CurrencyConverterRubKop1" to 3 for the fractional unit and "RusNumber" for the
            // description. The static constructor later reads this entry back by "RUB" as the
            // default.
            var c = new SimpleCurrencyImpl("Rub", "Rus", "р.", null, "RUB", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Amd", "Armenia", "amd", null, "AMD", 0, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Eur", "Euro", "euro", null, "EUR", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            // Reuses the "Rub" stem, so its main and fractional keys equal those of RUB; only
            // "BelarusNumber", the short name and the ISO key tell them apart.
            c = new SimpleCurrencyImpl("Rub", "Belarus", "бел. руб.", null, "BYR", -2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Rub", "BelarusNew", "бел. руб.", null, "BYN", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Usd", "USA", "usd", null, "USD", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Uzs", "Uzbekistan", "сум", null, "UZS", 0, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Mdl", "Moldova", "л.", null, "MDL", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            // Male is false here and the fractional stem is "Rub". UAH therefore builds main-unit
            // keys from "Uah" but shares the RUB fractional keys.
            c = new SimpleCurrencyImpl("Uah", "Ukrainian", "грн.", null, "UAH", 2, "Rub", false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);

            // shortName is null here, so ShortName is null and the GUI name has no non-null value
            // to fall back to; most entries below do the same.
            c = new SimpleCurrencyImpl("Cny", "Chinese", null, null, "CNY", 1, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            // Main keys come from the stem "Mad", which the MAD entry also uses, and fractional
            // keys come from "Bhd". Only the description "AedNumber", the short name and the
            // dictionary key follow AED.
            c = new SimpleCurrencyImpl("Mad", "Aed", "aed", null, "AED", 2, "Bhd", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Afn", "Afn", null, null, "AFN", 2, null, false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("All", "All", null, null, "ALL", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Awg", "Ang", null, null, "ANG", 2, "Usd", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Aoa", "Aoa", null, null, "AOA", 2, null, false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Php", "Ars", null, null, "ARS", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Usd", "Aud", null, null, "AUD", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Awg", "Awg", null, null, "AWG", 2, "Usd", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Azn", "Azn", "azn", null, "AZN", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Bam", "Bam", null, null, "BAM", 2, null, false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Usd", "Bbd", null, null, "BBD", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Bdt", "Bdt", null, null, "BDT", 2, "Inr", false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Bgn", "Bgn", "лев", null, "BGN", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Bhd", "Bhd", null, null, "BHD", 3, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Rwf", "Bif", null, null, "BIF", 0, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Usd", "Bmd", null, null, "BMD", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Usd", "Bnd", null, null, "BND", 2, "Idr", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Bob", "Bob", null, null, "BOB", 2, "Php", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Brl", "Brl", null, null, "BRL", 2, "Php", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Usd", "Bsd", null, null, "BSD", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Btn", "Btn", null, null, "BTN", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Bwp", "Bwp", null, null, "BWP", 2, null, false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Usd", "Bzd", null, null, "BZD", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Usd", "Cad", null, null, "CAD", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Rwf", "Cdf", null, null, "CDF", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Rwf", "Chf", null, null, "CHF", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Php", "Clp", null, null, "CLP", 0, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Php", "Cop", null, null, "COP", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Crc", "Crc", null, null, "CRC", 2, "Aoa", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Php", "Cup", null, null, "CUP", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Cve", "Cve", null, null, "CVE", 2, "Php", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            // Both short names are set, so the GUI shows "Kč" while ShortName is "koruna". The
            // stem "Dkk" is shared with DKK, ISK, NOK and SEK, and the fractional stem "Czk" is
            // also used by SHP.
            c = new SimpleCurrencyImpl("Dkk", "Czk", "koruna", "Kč", "CZK", 2, "Czk", false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Rwf", "Djf", null, null, "DJF", 0, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Dkk", "Dkk", null, null, "DKK", 2, null, false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Php", "Dop", null, null, "DOP", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Bhd", "Dzd", null, null, "DZD", 2, "Rwf", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Egp", "Egp", null, null, "EGP", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Ern", "Ern", null, null, "ERN", 2, "Usd", false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Etb", "Etb", null, null, "ETB", 2, "Usd", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Usd", "Fjd", null, null, "FJD", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Egp", "Fkp", null, null, "FKP", 2, "Sgd", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Egp", "Gbp", "pound", null, "GBP", 2, "Sgd", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Gel", "Gel", null, null, "GEL", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Ghs", "Ghs", null, null, "GHS", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Egp", "Gip", null, null, "GIP", 2, "Sgd", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Gmd", "Gmd", null, null, "GMD", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Rwf", "Gnf", null, null, "GNF", 0, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Gtq", "Gtq", null, null, "GTQ", 2, "Php", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Usd", "Gyd", null, null, "GYD", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Usd", "Hkd", null, null, "HKD", 2, "Vnd", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Hnl", "Hnl", null, null, "HNL", 2, "Php", false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Hrk", "Hrk", null, null, "HRK", 2, null, false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Htg", "Htg", null, null, "HTG", 2, "Rwf", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Huf", "Huf", null, null, "HUF", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Inr", "Idr", "idr", null, "IDR", 2, "Idr", false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Ils", "Ils", null, null, "ILS", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Inr", "Inr", null, null, "INR", 2, null, false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Bhd", "Iqd", null, null, "IQD", 3, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Irr", "Irr", null, null, "IRR", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Dkk", "Isk", null, null, "ISK", 2, null, false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Usd", "Jmd", null, null, "JMD", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Bhd", "Jod", null, null, "JOD", 3, "Egp", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Jpy", "Jpy", null, null, "JPY", 0, null, false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Sos", "Kes", null, null, "KES", 2, "Usd", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Kgs", "Kgs", "сом", null, "KGS", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Khr", "Khr", null, null, "KHR", 2, "Idr", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Rwf", "Kmf", null, null, "KMF", 0, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Kpw", "Kpw", null, null, "KPW", 2, null, false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            // Shares the "Kpw" stem and therefore all main-unit keys with KPW, while
            // FractionalDigits differs (0 here, 2 there).
            c = new SimpleCurrencyImpl("Kpw", "Krw", null, null, "KRW", 0, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Bhd", "Kwd", null, null, "KWD", 3, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Usd", "Kyd", null, null, "KYD", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Kzt", "Kzt", "kzt", null, "KZT", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Lak", "Lak", null, null, "LAK", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Egp", "Lbp", null, null, "LBP", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Inr", "Lkr", null, null, "LKR", 2, "Usd", false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Usd", "Lrd", null, null, "LRD", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Lsl", "Lsl", null, null, "LSL", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Ltl", "Ltl", null, null, "LTL", 2, "Usd", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Lvl", "Lvl", null, null, "LVL", 2, "Rwf", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Bhd", "Lyd", null, null, "LYD", 3, "Lyd", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Mad", "Mad", null, null, "MAD", 2, "Rwf", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Mga", "Mga", null, null, "MGA", 0, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Mkd", "Mkd", null, null, "MKD", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Mmk", "Mmk", null, null, "MMK", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Mnt", "Mnt", null, null, "MNT", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Mop", "Mop", null, null, "MOP", 2, null, false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Mro", "Mro", null, null, "MRO", 2, null, false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Inr", "Mur", null, null, "MUR", 2, "Usd", false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Mvr", "Mvr", null, null, "MVR", 2, null, false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Mwk", "Mwk", null, null, "MWK", 2, null, false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Php", "Mxn", null, null, "MXN", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Myr", "Myr", null, null, "MYR", 2, "Idr", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Mzn", "Mzn", null, null, "MZN", 2, "Php", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Usd", "Nad", null, null, "NAD", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Ngn", "Ngn", null, null, "NGN", 2, null, false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Nio", "Nio", null, null, "NIO", 2, "Php", false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Dkk", "Nok", null, null, "NOK", 2, null, false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Inr", "Npr", null, null, "NPR", 2, null, false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Usd", "Nzd", null, null, "NZD", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Irr", "Omr", null, null, "OMR", 3, "Omr", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Pab", "Pab", null, null, "PAB", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Pen", "Pen", null, null, "PEN", 2, "Aoa", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Pgk", "Pgk", null, null, "PGK", 2, null, false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Php", "Php", null, null, "PHP", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Inr", "Pkr", null, null, "PKR", 2, null, false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Pln", "Pln", "złoty", "zł", "PLN", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Pyg", "Pyg", null, null, "PYG", 0, "Aoa", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Irr", "Qar", null, null, "QAR", 2, "Lyd", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Mdl", "Ron", "ron", null, "RON", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Bhd", "Rsd", null, null, "RSD", 2, "Rsd", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Rwf", "Rwf", null, null, "RWF", 0, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Sar", "Sar", null, null, "SAR", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Usd", "Sbd", null, null, "SBD", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Inr", "Scr", null, null, "SCR", 2, "Usd", false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Egp", "Sdg", null, null, "SDG", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Dkk", "Sek", null, null, "SEK", 2, null, false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Usd", "Sgd", "sgd", null, "SGD", 2, "Sgd", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Egp", "Shp", null, null, "SHP", 2, "Czk", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Sll", "Sll", null, null, "SLL", 2, "Usd", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Sos", "Sos", null, null, "SOS", 2, "Usd", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Usd", "Srd", null, null, "SRD", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Std", "Std", null, null, "STD", 2, "Aoa", false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Egp", "Syp", null, null, "SYP", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Szl", "Szl", null, null, "SZL", 2, "Usd", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Thb", "Thb", null, null, "THB", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Tjs", "Tjs", null, null, "TJS", 2, null, false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            // The stem "Azn" is shared with AZN, so their main keys match. The short and GUI names
            // are set separately ("манат" and "м."), and the fractional keys use "Tmt".
            c = new SimpleCurrencyImpl("Azn", "Tmt", "манат", "м.", "TMT", 2, "Tmt", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Bhd", "Tnd", null, null, "TND", 3, "Tnd", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Top", "Top", null, null, "TOP", 2, null, false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Try", "Try", null, null, "TRY", 2, null, false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Usd", "Ttd", null, null, "TTD", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Usd", "Twd", null, null, "TWD", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Sos", "Tzs", null, null, "TZS", 2, "Usd", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Sos", "Ugx", null, null, "UGX", 2, "Usd", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Php", "Uyu", null, null, "UYU", 2, "Pab", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Vef", "Vef", null, null, "VEF", 2, "Aoa", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Vnd", "Vnd", "Đồng", null, "VND", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Vuv", "Vuv", null, null, "VUV", 0, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Wst", "Wst", null, null, "WST", 2, null, false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Rwf", "Xaf", null, null, "XAF", 0, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Usd", "Xcd", null, null, "XCD", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Rwf", "Xof", null, null, "XOF", 0, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Rwf", "Xpf", null, null, "XPF", 0, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Irr", "Yer", null, null, "YER", 2, "Bhd", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Zar", "Zar", null, null, "ZAR", 2, "Usd", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Mwk", "Zmk", null, null, "ZMK", 2, "Zmk", true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("Usd", "Zwl", null, null, "ZWL", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);

            // The keys from here on are not three-letter codes, so lookups must pass these exact
            // strings, case included.
            c = new SimpleCurrencyImpl("RubBraratroNet", "RusRubBraratroNet", null, null, "RUBIIKONET", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            c = new SimpleCurrencyImpl("UahBraratroNet", "UkrainianHryvniaBraratroNet", null, null, "UAHIIKONET", 2, null, false);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
            // Built with the eight-argument constructor, so it still has fractional names starting
            // at "CurrencyConverterRubWoKopKop1" and ShowFractionalPart true. It shares the short
            // name "р." with RUB under a different key.
            c = new SimpleCurrencyImpl("RubWoKop", "RubWoKop", "р.", null, "RUB_wo_KOP", 2, null, true);
            CurrencyHelper.Register(c);
            AvailableCurrencies.Add(c.IsoName, c);
        }
        #endregion

        #region Currency Properties
        /// <summary>
        /// Assigned once in the static constructor from the "RUB" entry;
        /// GetCurrencyByIsoNameOrDefault returns it for null, empty or unknown keys.
        /// </summary>
        public static readonly ICurrency DefaultCurrency;

        /// <summary>
        /// Built with the four-argument constructor, so it has no fractional-unit names and
        /// FractionalDigits 0, yet its initializer sets ShowFractionalPart to true.
        /// </summary>
        public static readonly ICurrency BraratroCardBonusCurrency;

        /// <summary>
        /// Order matters here. The dictionary must exist before RegisterAllCurrencies adds to it,
        /// and DefaultCurrency can only be read once "RUB" has been added. An exception thrown
        /// here, such as from a duplicate ISO key, surfaces as TypeInitializationException on first
        /// use of the class.
        /// </summary>
        static BraratroNetCurrencyHelper()
        {
            // The short name comes from CurrencyResources and is also passed as the GUI name. The
            // initializer runs after the constructor body, so it overrides the false
            // ShowFractionalPart set there.
            BraratroCardBonusCurrency = new SimpleCurrencyImpl("BraratroCardBonus", "BraratroCardBonus",
                CurrencyResources.CurrencyBraratroCardBonus, CurrencyResources.CurrencyBraratroCardBonus)
            {
                ShowFractionalPart = true
            };
            // Must come before RegisterAllCurrencies, which calls Add on this field; without it,
            // that first Add would throw NullReferenceException.
            AvailableCurrencies = new Dictionary<string, ICurrency>();
            RegisterAllCurrencies();
            // The bonus currency is registered with CurrencyHelper but never added to
            // AvailableCurrencies. GetAvailableCurrencies and the ISO lookups never return it; the
            // BraratroCardBonusCurrency field is the only way to reach it.
            CurrencyHelper.Register(BraratroCardBonusCurrency);
            // An indexer lookup: if "RUB" were missing, KeyNotFoundException would abort type
            // initialization.
            DefaultCurrency = AvailableCurrencies["RUB"];
        }
        #endregion

        #region static_methods
        /// <summary>
        /// Returns a new array on each call, so callers can reorder or clear it without touching
        /// the table, though the ICurrency objects inside are the shared instances.
        /// </summary>
        public static ICurrency[] GetAvailableCurrencies() => AvailableCurrencies.Values.ToArray();

        /// <summary>
        /// A plain indexer: it throws KeyNotFoundException for an unknown key and
        /// ArgumentNullException for null. Matching uses the dictionary's default string
        /// comparison, so "rub" does not find "RUB".
        /// </summary>
        public static ICurrency GetCurrencyByIsoName(string isoName) => AvailableCurrencies[isoName];

        public static ICurrency TryGetCurrencyByIsoName(string isoName)
        {
            // Null and empty are rejected before ContainsKey, which would throw on null. Unknown
            // keys such as "XYZ" also return null instead of throwing.
            if (string.IsNullOrEmpty(isoName) || !AvailableCurrencies.ContainsKey(isoName))
            {
                return null;
            }
            // The key is known to exist at this point, so the indexer cannot throw; the dictionary
            // is not modified after type initialization.
            return GetCurrencyByIsoName(isoName);
        }

        public static ICurrency GetCurrencyByIsoNameOrDefault(string isoName)
        {
            // Same guard as TryGetCurrencyByIsoName, but here null, empty or unknown keys fall
            // back to the RUB entry. For example, "" and "XYZ" both return DefaultCurrency.
            if (string.IsNullOrEmpty(isoName) || !AvailableCurrencies.ContainsKey(isoName))
            {
                return DefaultCurrency;
            }

            return GetCurrencyByIsoName(isoName);
        }
        #endregion

        #region fields
        /// <summary>
        /// Keyed by IsoName. It is written only during type initialization, by
        /// RegisterAllCurrencies, and is only read by the lookup methods after that.
        /// </summary>
        private static readonly Dictionary<string, ICurrency> AvailableCurrencies;
        #endregion
    }
}
