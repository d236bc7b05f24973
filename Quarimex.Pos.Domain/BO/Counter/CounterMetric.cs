namespace Quarimex.Pos.Domain.BO.Counter
{
	/// <summary>
	/// What a counter measures; combined with CounterPeriod to form a key.
	/// </summary>
	public enum CounterMetric
	{
		/// <summary>
		/// Количество начислений.
		/// </summary>
		RefillWalletCount,

		/// <summary>
		/// Суммарное значение заказов
		/// </summary>
		OrdersSum,

		/// <summary>
		/// Количество заказов
		/// </summary>
		OrdersCount,

		/// <summary>
		/// Сколько оплачено средствами программы 
		/// </summary>
		PayFromWallet
	}
}
