/*
 * Two ways an order reaches the guest: delivery or self-pickup.
 */
namespace Quarimex.Pos.Domain.BO.Deliveries
{
	public enum DeliveryType
	{
		Delivery,
		SelfPickup
	}
}
