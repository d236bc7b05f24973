namespace Brarovo.Front.Api.V4.Data.Orders
{
	/// <summary>
	/// Статус платежа.
	/// </summary>
	public enum PaymentStatus
	{
		/// <summary>
		/// Новый.
		/// </summary>
		New = 0,

		/// <summary>
		/// Проведен.
		/// </summary>
		Processed = 1,

		/// <summary>
		/// Сторнирован.
		/// </summary>
		Storned = 2,

		/// <summary>
		/// Отменен.
		/// </summary>
		Cancelled = 3
	}
}
