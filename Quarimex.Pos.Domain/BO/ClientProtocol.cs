using System;

namespace Quarimex.Pos.Domain.BO
{
	/// <summary>
	/// No member is 0, so default(ClientProtocol) is not a named value.
	/// </summary>
	public enum ClientProtocol
	{
		/// <summary>
		/// Базовый протокол.
		/// </summary>
		Basic = 1,

		/// <summary>
		/// Тестовый протокол.
		/// </summary>
		[Obsolete("Используется только в тестах.")]
		Test = 999
	}
}
