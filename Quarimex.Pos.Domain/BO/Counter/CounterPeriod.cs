namespace Quarimex.Pos.Domain.BO.Counter
{
	/// <summary>
	/// Counter time window. Only WeekBegin and MonthBegin count from a period start; the others
	/// count back from now.
	/// </summary>
	public enum CounterPeriod
	{
		/// <summary>
		/// Все время.
		/// </summary>
		AllTime,

		/// <summary>
		/// День от текущего момента
		/// </summary>
		Day,

		/// <summary>
		/// Неделя от текущего момента
		/// </summary>
		Week,

		/// <summary>
		/// Месяц от текущего момента
		/// </summary>
		Month,

		/// <summary>
		/// Квартал от текущего момента
		/// </summary>
		Quarter,

		/// <summary>
		/// Год от текущего момента
		/// </summary>
		Year,

		/// <summary>
		/// Неделя с начала
		/// </summary>
		WeekBegin,

		/// <summary>
		/// Месяц с начала
		/// </summary>
		MonthBegin
	}
}
