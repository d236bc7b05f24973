/*
 * Signals that the user's personal shift is not open; it derives from Exception directly, so
 * handlers catching FrontApiException do not catch it.
 */
using System;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Exceptions
{
	/// <summary>
	/// Личная смена не открыта.
	/// </summary>
	[Serializable]
	public class UserPersonalSessionNotOpenedException : Exception
	{
		public UserPersonalSessionNotOpenedException()
		{
		}

		public UserPersonalSessionNotOpenedException(string message) : base(message)
		{
		}

		public UserPersonalSessionNotOpenedException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Public deserialization constructor, so callers can also invoke it directly.
		/// </summary>
		public UserPersonalSessionNotOpenedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
