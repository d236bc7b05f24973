/*
 * Keeps a process-wide list of currencies behind a lock on the list itself: Register adds from any
 * thread, and Currencies returns an array copied under the same lock, so a snapshot already taken
 * never sees later registrations. Register does not check for duplicates, so a currency registered
 * twice is listed twice. CurrencyCasesInfo holds a gender flag, a description resource name and
 * two maps from word form to resource name, which SetCase fills.
 */
using System.Collections.Generic;

namespace Brarovo.Framework.Common.Currency
{
    public static class CurrencyHelper
    {
        /// <summary>
        /// Word forms of a currency unit; the value plus one is the number of the resource.
        /// </summary>
        public enum Case
        {
            NominativeOne,
            GenetiveOne,
            GenetiveMany
        }

        public sealed class CurrencyCasesInfo
        {
            public CurrencyCasesInfo(bool male, string descriptionResourceName)
            {
                Male = male;
                DescriptionResourceName = descriptionResourceName;
            }

            public bool Male { get; }

            public string DescriptionResourceName { get; }

            public Dictionary<Case, string> SeniorCases { get; } = new Dictionary<Case, string>();

            public Dictionary<Case, string> JuniorCases { get; } = new Dictionary<Case, string>();
        }

        private static readonly List<ICurrency> RegisteredCurrencies = new List<ICurrency>();

        public static IReadOnlyList<ICurrency> Currencies
        {
            // ToArray runs under the lock, so callers iterate their own copy and a concurrent
            // Register cannot disturb them.
            get { lock (RegisteredCurrencies) return RegisteredCurrencies.ToArray(); }
        }

        public static void SetCase(Dictionary<Case, string> cases, Case c, string resourceName)
        {
            // The indexer overwrites an existing entry for the same case, where Add would throw.
            cases[c] = resourceName;
        }

        public static void Register(ICurrency currency)
        {
            lock (RegisteredCurrencies)
                RegisteredCurrencies.Add(currency);
        }
    }
}
