namespace Quarimex.Server.Contracts.Data.Synchronize.Counters
{
	/// <summary>
	/// Период счётчика; те же значения, что у периода счётчика на POS.
	/// </summary>
	public enum CounterPeriod
	{
		AllTime,
		Day,
		Week,
		Month,
		Quarter,
		Year,
		WeekBegin,
		MonthBegin
	}
}
