using System;

namespace braratroNet.Common
{
	/// <summary>
	/// The clock the code reads; tests may fix it with Set and go back to the real one with Reset.
	/// </summary>
	public static class SystemTime
	{
		private static Func<DateTimeOffset> nowOffset = () => DateTimeOffset.Now;

		public static DateTime Now => nowOffset().LocalDateTime;

		public static DateTimeOffset NowOffset => nowOffset();

		public static void Set(DateTimeOffset value) => nowOffset = () => value;

		public static void Reset() => nowOffset = () => DateTimeOffset.Now;
	}
}
