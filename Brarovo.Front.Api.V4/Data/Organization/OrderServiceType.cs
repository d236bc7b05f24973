namespace Brarovo.Front.Api.V4.Data.Organization
{
	/// <summary>
	/// Тип службы обслуживания.
	/// </summary>
	public enum OrderServiceType
	{
		/// <summary>
		/// Обычный заказ.
		/// </summary>
		Common = 0,

		/// <summary>
		/// Доставка курьером.
		/// </summary>
		DeliveryByCourier = 1,

		/// <summary>
		/// Самовывоз.
		/// </summary>
		DeliveryByClient = 2
	}
}
