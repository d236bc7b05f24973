using System;
using System.Linq;

namespace braratroNet.Common
{
	public static class EnumUtils
	{
		/// <summary>
		/// The enum's highest value, e.g. the newest member of a version enum.
		/// </summary>
		public static T GetLast<T>() where T : struct
		{
			return Enum.GetValues(typeof(T)).Cast<T>().Max();
		}
	}
}
