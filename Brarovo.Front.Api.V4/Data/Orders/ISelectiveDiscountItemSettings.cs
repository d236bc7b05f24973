using System.Collections.ObjectModel;

namespace Brarovo.Front.Api.V4.Data.Orders
{
	/// <summary>
	/// Which order items a selective discount covers; the collections are read-only.
	/// </summary>
	public interface ISelectiveDiscountItemSettings
	{
		/// <summary>
		/// Продукты заказа, на которые распространяется скидка.
		/// </summary>
		ReadOnlyCollection<IOrderItemProduct> Products { get; }

		/// <summary>
		/// Модификаторы заказа, на которые распространяется скидка.
		/// </summary>
		ReadOnlyCollection<IOrderItemModifier> Modifiers { get; }
	}
}
