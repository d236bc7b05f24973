/*
 * Plain static helper, not an extension: whitespace-only text is kept, not replaced by the
 * fallback.
 */
namespace Brarovo.Framework.Common
{
    public static class StringExtension
    {
        public static string IfNullOrEmpty(string value, string fallback)
        {
            return string.IsNullOrEmpty(value) ? fallback : value;
        }
    }
}
