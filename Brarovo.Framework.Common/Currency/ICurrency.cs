/*
 * Describes a currency as the code consumes it: ISO and short names, display switches, smallest
 * denomination, fractional digit count and the word-form resource table.
 */
namespace Brarovo.Framework.Common.Currency
{
    public interface ICurrency
    {
        string DescriptionResourceName { get; }
        bool Male { get; }
        string IsoName { get; }
        string ShortNameForGui { get; }
        string ShortName { get; }
        string CentName { get; }
        bool ShowFractionalPart { get; }
        bool ShowCurrency { get; }
        bool ShowCurrencyAfterSum { get; }
        decimal MinimumDenomination { get; }
        int FractionalDigits { get; }
        CurrencyHelper.CurrencyCasesInfo CasesInfo { get; }
    }
}
