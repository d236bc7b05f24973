using System.Collections.Generic;

namespace velvoBex.Net.UpgradeTool.Core.Common
{
    internal static class PrintStringExtensions
    {
        internal static string ToPrintString(this IEnumerable<string> values)
        {
            // Items are joined with a comma and a space; an empty sequence gives an empty string.
            return string.Join(", ", values);
        }
    }
}
