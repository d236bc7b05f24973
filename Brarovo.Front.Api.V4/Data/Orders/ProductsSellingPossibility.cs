namespace Brarovo.Front.Api.V4.Data.Orders
{
	/// <summary>
	/// Whether products may be sold; numeric values are part of the contract.
	/// </summary>
	public enum ProductsSellingPossibility
	{
		/// <summary>
		/// Продажа разрешена
		/// </summary>
		Allowed = 0,

		/// <summary>
		/// Продажа разрешена "принудительно"
		/// </summary>
		AllowedForced = 1,

		/// <summary>
		/// Контролируется в учетной системе
		/// </summary>
		Restricted = 2
	}
}
