using System;

namespace braratroNet.Common.Hibernate.Exceptions
{
	/// <summary>
	/// Data asked for is missing or can't be read; UserMessage is the text shown to the user.
	/// </summary>
	public class DataAccessException : Exception
	{
		public DataAccessException(string message, string userMessage) : base(message)
		{
			UserMessage = userMessage;
		}

		public string UserMessage { get; }
	}
}
