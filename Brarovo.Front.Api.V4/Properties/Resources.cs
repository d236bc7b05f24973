/*
 * Reads strings from the embedded resource set Brarovo.Front.Api.V4.Properties.Resources. Each
 * property looks up the resource whose name equals the property's own name, and it does so again
 * on every read. ResourceManager.GetString uses the thread's current UI culture and returns null
 * for a name it cannot find.
 */
using System.Resources;

namespace Brarovo.Front.Api.V4.Properties
{
    internal static class Resources
    {
        /// <summary>
        /// Created once per process and shared by every property, so each lookup reuses the same
        /// loaded resource sets.
        /// </summary>
        private static readonly ResourceManager ResourceManager =
            new ResourceManager("Brarovo.Front.Api.V4.Properties.Resources", typeof(Resources).Assembly);

        internal static string ReducedAddressCityFormat => ResourceManager.GetString(nameof(ReducedAddressCityFormat));
        internal static string ReducedAddressStreetFormat => ResourceManager.GetString(nameof(ReducedAddressStreetFormat));
        internal static string ReducedAddressHouseFormat => ResourceManager.GetString(nameof(ReducedAddressHouseFormat));
        internal static string ReducedAddressBuildingFormat => ResourceManager.GetString(nameof(ReducedAddressBuildingFormat));
        internal static string ReducedAddressFlatFormat => ResourceManager.GetString(nameof(ReducedAddressFlatFormat));
        internal static string ReducedAddressStringViewFormat => ResourceManager.GetString(nameof(ReducedAddressStringViewFormat));
    }
}
