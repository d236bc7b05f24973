/*
 * Renders an address as one short line from localized resource templates: each present part is
 * formatted with its own template, then an outer template joins the parts.
 */
using System;
using Brarovo.Front.Api.V4.Data.Brd;
using Brarovo.Front.Api.V4.Properties;

namespace Brarovo.Front.Api.V4.Extensions
{
    public static class AddressExtensions
    {
        /// <summary>
        /// Example: a street with house filled and building and flat empty yields city, street and
        /// house pieces, with the last two passed as empty strings.
        /// </summary>
        public static string ReducedStringView(this IAddress address)
        {
            // A null address is a caller error, unlike a missing street, which only yields an
            // empty result.
            if (address == null)
                throw new ArgumentNullException("address");
            // Without a street name there is nothing to show, so the city and house parts are
            // skipped too.
            if (address.Street == null || string.IsNullOrEmpty(address.Street.Name))
                return string.Empty;

            var cityPart = string.Format(Resources.ReducedAddressCityFormat, address.Street.City.Name);
            var streetPart = string.Format(Resources.ReducedAddressStreetFormat, address.Street.Name);
            var housePart = !string.IsNullOrEmpty(address.House)
                                ? string.Format(Resources.ReducedAddressHouseFormat, address.House)
                                : string.Empty;
            var buildingPart = !string.IsNullOrEmpty(address.Building)
                                   ? string.Format(Resources.ReducedAddressBuildingFormat, address.Building)
                                   : string.Empty;
            var flatPart = !string.IsNullOrEmpty(address.Flat)
                               ? string.Format(Resources.ReducedAddressFlatFormat, address.Flat)
                               : string.Empty;
            // The parts go in as {0} to {4} in the order city, street, house, building, flat; no
            // separators are added here, so any spacing comes from the templates.
            return string.Format(Resources.ReducedAddressStringViewFormat, cityPart, streetPart, housePart, buildingPart, flatPart);
        }
    }
}
