using System;

namespace braratroNet.Common.Exceptions
{
	public static class ExceptionExtensions
	{
		/// <summary>
		/// The text for the user: a business exception's own message, else the fallback.
		/// </summary>
		public static string GetUserMessage(this Exception exception, string fallback)
		{
			return (exception as BusinessProcessException)?.UserMessage ?? fallback;
		}
	}
}
