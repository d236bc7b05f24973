using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Data.Orders
{
	/// <summary>
	/// Элемент заказа, являющийся скидкой на заказ.
	/// </summary>
	public interface IDiscountItem : ISerializable
	{
		/// <summary>
		/// Метод расчёта скидки.
		/// </summary>
		IDiscountType DiscountType { get; }

		/// <summary>
		/// Скидка распространяется выборочно на блюда заказа.
		/// </summary>
		bool IsSelectivelyApplied { get; }
	}
}
