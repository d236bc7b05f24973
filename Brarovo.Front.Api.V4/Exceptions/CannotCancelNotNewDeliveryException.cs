/*
 * Signals an attempt to cancel a delivery that is not new; each public constructor passes the
 * delivery's Guid to the base along with any message or inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Exceptions
{
	/// <summary>
	/// Ошибка, которая возникает при попытке отменить доставку, которая не является новой.
	/// </summary>
	[Serializable]
	public sealed class CannotCancelNotNewDeliveryException : EntityUsingException
	{
		public CannotCancelNotNewDeliveryException(Guid deliveryId) : base(deliveryId)
		{
		}

		public CannotCancelNotNewDeliveryException(Guid deliveryId, string message) : base(deliveryId, message)
		{
		}

		public CannotCancelNotNewDeliveryException(Guid deliveryId, string message, Exception innerException) : base(deliveryId, message, innerException)
		{
		}

		/// <summary>
		/// Used only when deserializing; the delivery id is rebuilt by the base constructor.
		/// </summary>
		private CannotCancelNotNewDeliveryException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
