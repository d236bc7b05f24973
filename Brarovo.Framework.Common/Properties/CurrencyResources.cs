/*
 * Reads currency strings from the named embedded resource set, resolved against the current UI
 * culture each time a property is read.
 */
using System.Resources;

namespace Brarovo.Framework.Properties
{
    internal static class CurrencyResources
    {
        private static readonly ResourceManager ResourceManager =
            new ResourceManager("Brarovo.Framework.Properties.CurrencyResources", typeof(CurrencyResources).Assembly);

        internal static string CurrencyBraratroCardBonus => ResourceManager.GetString(nameof(CurrencyBraratroCardBonus));
    }
}
