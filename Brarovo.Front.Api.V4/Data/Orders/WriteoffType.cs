using System;

namespace Brarovo.Front.Api.V4.Data.Orders
{
	/// <summary>
	/// Тип списания при удалении позиции в velvoBex.
	/// </summary>
	[Flags]
	public enum WriteoffType
	{
		/// <summary>
		/// Не списывать.
		/// </summary>
		None = 0,

		/// <summary>
		/// В кафе
		/// </summary>
		Cafe = 1,

		/// <summary>
		/// На официанта
		/// </summary>
		Waiter = 2,

		/// <summary>
		/// На пользователя
		/// </summary>
		User = 4
	}
}
