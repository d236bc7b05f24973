using System.Globalization;

namespace braratroNet.Common
{
	public static class Util
	{
		/// <summary>
		/// Hides a secret for logs: one '*' per character, null stays null.
		/// </summary>
		public static string Mask(string value)
		{
			return value == null ? null : new string('*', value.Length);
		}

		public static string GetMessage(string format, params object[] args)
		{
			return string.Format(CultureInfo.InvariantCulture, format, args);
		}
	}
}
