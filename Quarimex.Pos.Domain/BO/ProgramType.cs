namespace Quarimex.Pos.Domain.BO
{
	/// <summary>
	/// Представляет тип программы лояльности.
	/// </summary>
	public enum ProgramType
	{
		/// <summary>
		/// Денежная программа.
		/// </summary>
		Money,

		/// <summary>
		/// Бонусная программа.
		/// </summary>
		Bonus,

		/// <summary>
		/// Программа продуктов.
		/// </summary>
		Product,

		/// <summary>
		/// Программа фиксированных скидок.
		/// </summary>
		Discount,

		/// <summary>
		/// Программа сертификатов.
		/// </summary>
		Certificate
	}
}
