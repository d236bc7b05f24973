using Quarimex.Pos.Domain.BO;
using Brarovo.Framework.Common.Currency;

namespace Quarimex.Pos.Host.Extensions
{
    /// <summary>
    /// Расширения для настроек организации
    /// </summary>
    public static class OrganizationSettingsExtensions
    {
        /// <summary>
        /// Возвращает валюту, определенную в настройках
        /// </summary>
        /// <param name="organizationSettings"> Настройки </param>
        /// <returns> Валюта </returns>
        public static ICurrency GetCurrency(this OrganizationSettings organizationSettings)
        {
            // Currency comes from the ISO name stored in the settings, so the helper decides what
            // an unknown or empty name yields.
            return BraratroNetCurrencyHelper.GetCurrencyByIsoName(organizationSettings.CurrencyIsoName);
        }
    }
}
