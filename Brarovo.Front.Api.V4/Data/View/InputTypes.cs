using System;

namespace Brarovo.Front.Api.V4.Data.View
{
	/// <summary>
	/// Флаги, описывающие, какой тип ввода данных доступен.
	/// </summary>
	[Flags]
	public enum InputTypes
	{
		/// <summary>
		/// Данные из магнитной карты.
		/// </summary>
		Card = 1 << 0,

		/// <summary>
		/// Число с клавиатуры.
		/// </summary>
		Number = 1 << 1
	}
}
