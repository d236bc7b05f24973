namespace Quarimex.Server.Contracts.Data.Deliveries
{
	/// <summary>
	/// Тип доставки.
	/// </summary>
	public enum DeliveryType
	{
		Delivery,
		SelfPickup
	}
}
