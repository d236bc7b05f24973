/*
 * Signals that a needed permission was refused, with an optional message and inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Exceptions
{
	/// <summary>
	/// Отказ в предоставлении прав
	/// </summary>
	[Serializable]
	public sealed class PermissionDeniedException : FrontApiException
	{
		public PermissionDeniedException()
		{ }

		public PermissionDeniedException(string message) : base(message)
		{ }

		public PermissionDeniedException(string message, Exception innerException) : base(message, innerException)
		{ }

		/// <summary>
		/// Used only when the exception is deserialized.
		/// </summary>
		private PermissionDeniedException(SerializationInfo info, StreamingContext context) : base(info, context)
		{ }
	}
}
