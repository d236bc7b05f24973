/*
 * Prints details for each ISO currency code given on the command line, or for EUR, CZK and XYZ
 * when no arguments are given. For each code it notes whether the code is known, shows the
 * currency actually used, and finally prints how many currencies are available.
 */
using System;
using Brarovo.Framework.Common.Currency;

namespace CurrencyExample
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            foreach (var isoName in args.Length > 0 ? args : new[] { "EUR", "CZK", "XYZ" })
            {
                // When the try lookup finds nothing, the next call still yields a currency, namely
                // the default one.
                if (BraratroNetCurrencyHelper.TryGetCurrencyByIsoName(isoName) == null)
                    Console.WriteLine($"{isoName}: unknown, falling back to the default");
                var currency = BraratroNetCurrencyHelper.GetCurrencyByIsoNameOrDefault(isoName);
                Console.WriteLine($"{isoName}: {currency.IsoName} '{currency.ShortNameForGui}', {currency.FractionalDigits} fractional digits, words {currency.CasesInfo.SeniorCases[CurrencyHelper.Case.NominativeOne]}");
            }
            Console.WriteLine($"{BraratroNetCurrencyHelper.GetAvailableCurrencies().Length} currencies available");
        }
    }
}
