/*
 * Delivery states, numbered implicitly from zero in the order declared.
 */
namespace Brarovo.Front.Api.V4.Data.Brd
{
	public enum DeliveryStatus
	{
		Unconfirmed,
		New,
		Waiting,
		OnWay,
		Delivered,
		Closed,
		Cancelled
	}
}
