/*
 * Signals that an entity could not be created, with only a message and an optional inner
 * exception.
 */
using System;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Exceptions
{
	/// <summary>
	/// Невозможно создать сущность
	/// </summary>
	[Serializable]
	public class CannotCreateEntityException:FrontApiException
	{
		public CannotCreateEntityException()
		{}
		
		public CannotCreateEntityException(string message) : base(message)
		{}

		public CannotCreateEntityException(string message, Exception innerException) : base(message, innerException)
		{}

		/// <summary>
		/// Being private, it cannot be chained to from a derived class's own serialization
		/// constructor.
		/// </summary>
		private CannotCreateEntityException(SerializationInfo info, StreamingContext context) : base(info, context)
		{}
	}
}
