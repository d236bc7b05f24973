using System;

namespace braratroNet.Common
{
	/// <summary>
	/// A business rule refused the operation; UserMessage is the text shown to the user.
	/// </summary>
	public class BusinessProcessException : Exception
	{
		public BusinessProcessException(string message, string userMessage) : base(message)
		{
			UserMessage = userMessage;
		}

		public string UserMessage { get; }
	}

	public enum BraratroNetFaultReason
	{
		DeletedEntity
	}

	/// <summary>
	/// A failure with a user message and a reason the caller can tell apart.
	/// </summary>
	public class BraratroNetException : BusinessProcessException
	{
		public BraratroNetException(string message, string userMessage, BraratroNetFaultReason reason)
			: base(message, userMessage)
		{
			Reason = reason;
		}

		public BraratroNetFaultReason Reason { get; }
	}
}
