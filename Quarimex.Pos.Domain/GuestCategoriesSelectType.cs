namespace Quarimex.Pos.Domain
{
	/// <summary>
	/// Тип выбора категорий гостей (применим к <c>MarketingCampaign</c> и <c>Accumulator</c>).
	/// </summary>
	public enum GuestCategoriesSelectType
	{
		/// <summary>
		/// Всем.
		/// </summary>
		All,

		/// <summary>
		/// Только выбранным.
		/// </summary>
		OnlySelected,

		/// <summary>
		/// Всем, кроме выбранных
		/// </summary>
		AllExceptSelected
	}
}
