using System.Collections.Generic;

namespace braratroNet.Common
{
	public static class EnumerableExtensions
	{
		/// <summary>
		/// The items, comma separated, e.g. for a log message.
		/// </summary>
		public static string AsString<T>(IEnumerable<T> source)
		{
			return source == null ? "null" : string.Join(", ", source);
		}
	}
}
