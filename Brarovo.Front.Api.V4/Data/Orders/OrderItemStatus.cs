namespace Brarovo.Front.Api.V4.Data.Orders
{
	/// <summary>
	/// Статус продукта заказа.
	/// </summary>
	public enum OrderItemStatus
	{
		/// <summary>
		/// Добавлено.
		/// </summary>
		Added = 0,

		/// <summary>
		/// Напечатано в кухню.
		/// </summary>
		PrintedNotCooking = 1,
		
		/// <summary>
		/// Приготовление началось.
		/// </summary>
		CookingStarted = 2,

		/// <summary>
		/// Приготовление закончилось.
		/// </summary>
		CookingCompleted = 3,

		/// <summary>
		/// Подано.
		/// </summary>
		Served = 4
	}
}
