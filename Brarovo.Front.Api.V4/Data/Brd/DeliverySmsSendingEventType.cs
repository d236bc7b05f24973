/*
 * Events that can trigger a delivery SMS: status changes, start and completion of cooking, and a
 * change of sum. Values are implicit, counting from zero in the order declared.
 */
namespace Brarovo.Front.Api.V4.Data.Brd
{
	public enum DeliverySmsSendingEventType
	{
		OnDeliveryStatusSetUnconfirmed,
		OnDeliveryStatusSetNew,
		OnDeliveryItemsCookingStarted,
		OnDeliveryItemsCookingCompleted,
		OnDeliveryStatusSetWaiting,
		OnDeliveryStatusSetOnWay,
		OnDeliveryStatusSetDelivered,
		OnDeliveryStatusSetClosed,
		OnDeliveryStatusSetCanceled,
		OnDeliverySumChanged
	}
}
