using System.Linq;
using System.Text.RegularExpressions;

namespace Brarovo.Framework.Common
{
    /// <summary>
    /// Phone numbers as guests type them: "+7 (912) 345-67-89", "8 912 345 67 89".
    /// </summary>
    public static class PhoneUtils
    {
        private static readonly Regex PhoneRegex = new Regex(@"^\+?[\d\s\-()]{5,25}$");

        public static bool IsMatch(string phone)
        {
            var digits = phone.Count(char.IsDigit);
            return PhoneRegex.IsMatch(phone.Trim()) && digits >= 5 && digits <= 15;
        }

        /// <summary>
        /// "+" and the digits with the country code; in Russia a leading 8 or a missing 7 of a
        /// ten-digit number becomes 7, e.g. "8 912 345-67-89" gives "+79123456789".
        /// </summary>
        public static string Normalize(string phone, string cultureName)
        {
            var digits = new string(phone.Where(char.IsDigit).ToArray());
            if (cultureName == "ru-RU" && digits.Length == 11 && digits[0] == '8')
                digits = "7" + digits.Substring(1);
            else if (cultureName == "ru-RU" && digits.Length == 10)
                digits = "7" + digits;
            return "+" + digits;
        }
    }
}
