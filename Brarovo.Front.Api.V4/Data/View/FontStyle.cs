using System;

namespace Brarovo.Front.Api.V4.Data.View
{
	/// <summary>
	/// Составной стиль шрифта.
	/// </summary>
	[Flags]
	public enum FontStyle
	{
		/// <summary>
		/// Обычный.
		/// </summary>
		Regular = 0,

		/// <summary>
		/// Полужирный.
		/// </summary>
		Bold = 1 << 0,

		/// <summary>
		/// Курсив.
		/// </summary>
		Italic = 1 << 1,

		/// <summary>
		/// Подчёркнутый.
		/// </summary>
		Underline = 1 << 3,

		/// <summary>
		/// Перечёркнутый.
		/// </summary>
		Strikeout = 1 << 7
	}
}
