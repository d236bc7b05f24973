/*
 * Currency display settings: number formatting info, minimum denomination, and whether the
 * fractional part is shown.
 */
using System.Globalization;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Data.Organization
{
	public interface ICurrencySettings : ISerializable
	{
		NumberFormatInfo FormatInfo { get; }
		decimal MinimumDenomination { get; }
		bool ShowFractionalPart { get; }
	}
}
