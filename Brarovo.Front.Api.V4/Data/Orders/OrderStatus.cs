namespace Brarovo.Front.Api.V4.Data.Orders
{
	/// <summary>
	/// Статус заказа.
	/// </summary>
	public enum OrderStatus
	{
		/// <summary>
		/// Новый.
		/// </summary>
		New = 0,

		/// <summary>
		/// Печатается счёт.
		/// </summary>
		Bill = 1,

		/// <summary>
		/// Закрыт.
		/// </summary>
		Closed = 2,

		/// <summary>
		/// Удалён.
		/// </summary>
		Deleted = 3
	}
}
