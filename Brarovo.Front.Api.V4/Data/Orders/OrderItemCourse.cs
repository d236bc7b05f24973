namespace Brarovo.Front.Api.V4.Data.Orders
{
	/// <summary>
	/// Курс.
	/// </summary>
	public enum OrderItemCourse
	{
		/// <summary>
		/// ВИП.
		/// </summary>
		Vip = 0,

		/// <summary>
		/// Первый.
		/// </summary>
		First = 1,

		/// <summary>
		/// Второй.
		/// </summary>
		Second = 2,

		/// <summary>
		/// Третий.
		/// </summary>
		Third = 3,

		/// <summary>
		/// Четвертый.
		/// </summary>
		Fourth = 4,

		/// <summary>
		/// Пятый.
		/// </summary>
		Fifth = 5,

		/// <summary>
		/// Шестой.
		/// </summary>
		Sixth = 6,

		/// <summary>
		/// Седьмой.
		/// </summary>
		Seventh = 7,

		/// <summary>
		/// Восьмой.
		/// </summary>
		Eighth = 8,

		/// <summary>
		/// Девятый.
		/// </summary>
		Ninth = 9,

		/// <summary>
		/// Десятый.
		/// </summary>
		Tenth = 10,

		/// <summary>
		/// Значение по умолчанию.
		/// </summary>
		Default = First
	}
}
